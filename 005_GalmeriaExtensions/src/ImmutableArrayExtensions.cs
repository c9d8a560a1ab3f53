using System.Collections.Immutable;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

public static class ImmutableArrayExtensions
{
	[MustUseReturnValue]
	public static ImmutableArray<T> SafeMoveToImmutable<T>(this ImmutableArray<T>.Builder self)
	{
		// MoveToImmutable requires Count to equal Capacity; otherwise this copies and leaves the
		// builder usable.
		return self.Count == self.Capacity
			? self.MoveToImmutable()
			: self.ToImmutable();
	}

	/// <summary>
	/// Finds the index of the <paramref name="self"/> element matching the specified <paramref name="test"/>
	/// </summary>
	/// <typeparam name="T"/>
	/// <param name="self"/>
	/// <param name="test">Test to compare the <see cref="ImmutableArray{T}"/> elements with</param>
	/// <returns> <see langword="null"/> if no elements matches the <paramref name="test"/> </returns>
	[Pure]
	public static int? FirstIndexOfOrNull<T>(this ImmutableArray<T> self, Predicate<T> test)
	{
		for (var i = 0; i < self.Length; ++i)
			if (test(self[i]))
				return i;

		return null;
	}

	/// <summary>
	/// Moves elements toward higher indices with wrap-around; distance 1 turns [a,b,c] into
	/// [c,a,b]. Distance may exceed the length.
	/// </summary>
	[Pure]
	public static ImmutableArray<T> ShiftRight<T>(this ImmutableArray<T> self, int distance)
    {
    	ThrowIf.Argument.Negative(distance,nameof(distance));
    	if (self.Length == 0) return self;
    	distance %= self.Length;
    	if (distance == 0) return self;
    
    	// Capacity equals the final count, which the MoveToImmutable below relies on.
    	var builder = ImmutableArray.CreateBuilder<T>(self.Length);
    	// The last distance elements come first, then the remainder in order.
    	for (var i = 0; i < distance; ++i)
    		builder.Add(self[self.Length - distance + i]);
    
    	for (var i = 0; i < self.Length - distance; ++i)
    		builder.Add(self[i]);
    
    	return builder.MoveToImmutable();
    }
}
