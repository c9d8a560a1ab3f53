/*
 * Span helpers: copying a span into an ImmutableArray, and finding the smallest float.
 */
using System.Collections.Immutable;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class ReadOnlySpanExtensions
{
	[Pure]
	public static ImmutableArray<T> ToImmutableArray<T>(this ReadOnlySpan<T> items)
	{
		// Capacity equals Length, so MoveToImmutable can hand over the buffer without copying it.
		var array = ImmutableArray.CreateBuilder<T>(items.Length);
		
		foreach (var item in items)
			array.Add(item);
		
		return array.MoveToImmutable();
	}

	[Pure]
	public static float Min(this ReadOnlySpan<float> items)
	{
		// An empty span fails this precondition instead of producing a value.
		ThrowIf.Precondition.Failed(items.Length > 0, "too few elemets in the span");
		
		var min = items[0];
		for (var i = 1; i < items.Length; i++)
			min = Math.Min(min, items[i]);

		return min;
	}
}
