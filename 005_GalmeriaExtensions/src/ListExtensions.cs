/*
 * Mutators and checks for List<T>: rotation in place, span-based add and insert, removal that
 * ignores order, swapping, and a strict sort check. Each method null-checks the list through
 * ThrowIf.
 */
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class ListExtensions
{
	/// <summary>
	/// Rotates List to specific value IN-PLACE
	/// </summary>
	public static void RotateInplace<T>(this List<T> container, int distance)
	{
		ThrowIf.Argument.IsNull(container, nameof(container));
		
		// Empty and single-item lists are unchanged by any rotation.
		if (distance == 0 || 1 >= container.Count) 
			return;

		// A negative distance is turned into an equivalent positive one: for -1 on 5 items, the
		// quotient is 0 and distance becomes 4, which is a left rotation by one.
		if (distance < 0)
		{
			var quotient = distance / container.Count;
			distance += (quotient + 1) * container.Count;
		}

		distance %= container.Count;
        
		// Cycle-leader rotation: positions split into gcd(distance, Count) cycles, and each cycle
		// is walked once, so every item moves once without a second buffer. Item i ends at i +
		// distance; for example, [a,b,c,d,e] rotated by 2 is a single cycle giving [d,e,a,b,c].
		var numberOfFunctionIterations = GreatestCommonDivisor(distance, container.Count);
		for (var startPoint = 0; startPoint < numberOfFunctionIterations; startPoint++)
		{
			var saved = container[startPoint];
            
			var currentLocation = startPoint;
			while (true)
			{
				var nextLocation = (currentLocation - distance + container.Count) % container.Count;
				if (nextLocation == startPoint) 
					break;
				
				container[currentLocation] = container[nextLocation];
				currentLocation = nextLocation;
			}
            
			container[currentLocation] = saved;
		}
		
		long GreatestCommonDivisor(long x, long y)
		{
			long reminder;
			while (y != 0)
			{
				reminder = x % y; 
				x = y;
				y = reminder;
			}

			return Math.Abs(x);
		}
	}

	public static void AddRange<T>(this List<T> container, ReadOnlySpan<T> range)
	{
		ThrowIf.Argument.IsNull(container,nameof(container));
		
		foreach (var c in range)
			container.Add(c);
	}

	public static void InsertRange<T>(this List<T> container, int index, Span<T> range)
	{
		ThrowIf.Argument.IsNull(container, nameof(container));
		
		// Inserting backwards at one fixed index keeps the range in order: [x,y] inserted at 1
		// into [a,b] gives [a,x,y,b].
		for (var i = range.Length - 1; i >= 0; --i)
			container.Insert(index, range[i]);
	}

	/// <summary>
	/// Checks that every element is strictly greater than its predecessor, so equal neighbours fail.
	/// </summary>
	[Pure]
	public static bool IsUniquelySorted<T>(this List<T> container, Comparer<T> comparer)
	{
		ThrowIf.Argument.IsNull(container, nameof(container));
		ThrowIf.Argument.IsNull(comparer, nameof(comparer));
		
		for (var i = 1; i < container.Count; ++i)
			if (comparer.Compare(container[i], container[i - 1]) <= 0)
				return false;

		return true;
	}
	
	public static void UnorderedRemove<T>(this List<T> container, Predicate<T> predicate)
	{
		ThrowIf.Argument.IsNull(predicate, nameof(predicate));
		ThrowIf.Argument.IsNull(container, nameof(container));
		
		for (var i = 0; i < container.Count; ++i)
		{
			if (!predicate(container[i])) 
				continue;
			
			// The last item moves into slot i and i steps back, so the loop re-tests the moved
			// item; list order is not kept.
			container.UnorderedRemove(ref i);
		}
	}

	public static void UnorderedRemove<T>(this List<T> container, ref int index)
	{
		ThrowIf.Argument.IsNull(container, nameof(container));
		
		var lastIndex = container.Count - 1;
		// Overwriting with the last item and then dropping the tail avoids shifting elements;
		// decrementing the caller's index makes a forward loop revisit this slot.
		container[index] = container[lastIndex];
		container.RemoveAt(lastIndex);
		--index;
	}


	public static void AddRanges<T>(this List<T> target, IEnumerable<IEnumerable<T>> ranges)
	{
		ThrowIf.Argument.IsNull(target, nameof(target));
		ThrowIf.Argument.IsNull(ranges, nameof(ranges));
		
		foreach (var range in ranges)
			target.AddRange(range);
	}
	
	public static void Swap<T>(this List<T> target, int left, int right) 
	{
		ThrowIf.Argument.IsNull(target, nameof(target));
		
		// separate check from two arguments to show exact error and make it easier to debug it later
		ThrowIf.Variable.OutOfRange(left, 0, target.Count - 1, nameof(left));
		ThrowIf.Variable.OutOfRange(right, 0, target.Count - 1, nameof(right));

		var tmp = target[left];
		target[left] = target[right];
		target[right] = tmp;
	}
}
