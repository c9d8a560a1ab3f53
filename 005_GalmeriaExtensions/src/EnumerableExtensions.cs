/*
 * LINQ-style helpers over sequences: splitting into fixed-size tuples, comparing two sequences by
 * order or as multisets, dropping nulls, de-duplicating with a custom comparer, and single, max
 * and emptiness queries. Many methods null-check arguments with the Guard library's ThrowIf.
 * SelectNotNull builds on WhereNotNull, and SequenceContainsSameElements gets its count table from
 * CreateElementsInfo.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class EnumerableExtensions
{
	/// <summary>
	/// Lazily yields consecutive non-overlapping pairs, so [1,2,3,4] gives (1,2),(3,4). With an odd
	/// count such as [1,2,3], (1,2) is yielded first, and the lone 3 then reaches
	/// ThrowArgumentException.
	/// </summary>
	[Pure]
	public static IEnumerable<(T first, T second)> GroupPairs<T>(this IEnumerable<T> items)
	{
		using var enumerator = items.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var first = enumerator.Current;
			if (!enumerator.MoveNext())
				Guard.ThrowHelper.ThrowArgumentException(nameof(items));

			var second = enumerator.Current;
			yield return (first, second);
		}
	}
	
	[Pure]
	public static IEnumerable<(T first, T second, T third)> GroupTriples<T>(this IEnumerable<T> items)
	{
		using var enumerator = items.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var first = enumerator.Current;
			if (!enumerator.MoveNext())
				Guard.ThrowHelper.ThrowArgumentException(nameof(items));
			
			var second = enumerator.Current;
			if (!enumerator.MoveNext())
				Guard.ThrowHelper.ThrowArgumentException(nameof(items));
			
			var third = enumerator.Current;
			yield return (first, second, third);
		}
	}
	
	/// <summary>
	/// Compares two non-generic sequences position by position, and their lengths must match. The
	/// non-generic IEnumerator is not disposable, so each enumerator is disposed in finally only
	/// when it implements IDisposable.
	/// </summary>
	[Pure]
	public static bool EqualsCollection(
		this IEnumerable collection,
		IEnumerable otherCollection)
	{
		ThrowIf.Argument.IsNull(collection,nameof(collection));
		ThrowIf.Argument.IsNull(otherCollection,nameof(otherCollection));
		
		var enumerator = collection.GetEnumerator();
		var otherEnumerator = otherCollection.GetEnumerator();
		
		try
		{
			while (enumerator.MoveNext())
			{
				if (!otherEnumerator.MoveNext())
					return false;

				// When either side is null, == on the two objects is reference equality, so the
				// pair matches only if both are null. This also keeps Equals from being called on
				// null.
				if (enumerator.Current == null ||
					otherEnumerator.Current == null)
				{
					if (enumerator.Current == otherEnumerator.Current)
						continue;
					
					return false;
				}

				if (!enumerator.Current.Equals(otherEnumerator.Current))
					return false;
			}

			// The first sequence is used up, so anything still left in the other makes it longer:
			// [1,2] against [1,2,3] gives false.
			return !otherEnumerator.MoveNext();
		}
		finally
		{
			(enumerator as IDisposable)?.Dispose();
			(otherEnumerator as IDisposable)?.Dispose();
		}
	}

	[Pure]
	public static bool IsEmpty<T>(this IEnumerable<T> collection)
	{
		ThrowIf.Argument.IsNull(collection,nameof(collection));
		return !collection.Any();
	}
	
	public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
	{
		ThrowIf.Argument.IsNull(collection,nameof(collection));
		ThrowIf.Argument.IsNull(action,nameof(action));

		foreach (var item in collection)
		{
			action(item);
		}
	}
	
	[Pure]
	public static IEnumerable<TResult> SelectNotNull<T,TResult>(
		this IEnumerable<T> collection,
		Func<T, TResult> selector) where TResult : class
	{
		ThrowIf.Argument.IsNull(collection, nameof(collection));
		ThrowIf.Argument.IsNull(selector, nameof(selector));
		
#pragma warning disable CS8619
		return collection.Select(selector).WhereNotNull();
#pragma warning restore CS8619
	}

	/// <summary>
	/// Keeps the first element of each group that the comparer calls equal, in source order. Each
	/// element is tested against every kept one, so the cost grows quadratically. Because this is
	/// an iterator, its argument checks run only when enumeration starts.
	/// </summary>
	[Pure]
	public static IEnumerable<T> Distinct<T>(
		this IEnumerable<T> collection, 
		Func<T, T, bool> equalityComparer)
	{
		ThrowIf.Argument.IsNull(collection, nameof(collection));
		ThrowIf.Argument.IsNull(equalityComparer, nameof(equalityComparer));
		
		var processed = new List<T>();
		foreach (var element in collection)
		{
			if (processed.Any(p => equalityComparer(p, element)))
				continue;

			processed.Add(element);
			yield return element;
		}
	}
	
    [Pure]
    public static bool SequenceContainsSameElements<T>(
        this IEnumerable<T> first, IEnumerable<T> second, IEqualityComparer<T>? comparer = null)
    {
        // Takes this shortcut only when both counts are known without enumerating; otherwise the
        // multiset check below decides.
        if (first.TryGetNonEnumeratedCount(out var firstCount) &&
            second.TryGetNonEnumeratedCount(out var secondCount) &&
            firstCount != secondCount)
            return false;

        // Null elements cannot be dictionary keys, so they are counted separately.
        var nullCount = 0;
        // Enumerating second here also runs the lambda, so nullCount is complete before first is
        // scanned. Example: first [a,null,a] against second [a,a,null] builds {a:2} with nullCount
        // 1. The scan lowers a to 1, null to 0, then removes a, and the result is true.
        var secondElements = CreateElementsInfo(second.Where(e =>
        {
            if (e is not null)
                return true;

            nullCount++;
            return false;
        }), comparer);

        foreach (var item in first)
        {
            if (item is null)
            {
                if (--nullCount < 0)
                    return false;

                continue;
            }

            if (!secondElements.TryGetValue(item, out var count))
                return false;

            if (count > 1)
                secondElements[item]--;
            else
                secondElements.Remove(item);
        }

        return secondElements.Count == 0 && nullCount == 0;
    }

    private static Dictionary<T, ushort> CreateElementsInfo<T>(
	    IEnumerable<T> enumerable,
	    IEqualityComparer<T>? comparer)
	{
		var elements = new Dictionary<T, ushort>(comparer);
		foreach (var element in enumerable)
		{
			if (elements.ContainsKey(element))
				elements[element]++;
			else
				elements[element] = 1;
		}

		return elements;
	}

	/// <summary>
	/// Returns defaultValue only for an empty source; otherwise it returns the largest projection,
	/// even one below defaultValue, so projections [-5,-2] with default 0 give -2.
	/// </summary>
	[Pure]
	public static int MaxOrDefault<T>(this IEnumerable<T> source, Func<T, int> maxSelector, int defaultValue)
	{
		ThrowIf.Argument.IsNull(source, nameof(source));
		ThrowIf.Argument.IsNull(maxSelector, nameof(maxSelector));
		
		using var enumerator = source.GetEnumerator();

		if (!enumerator.MoveNext())
			return defaultValue;

		var result = maxSelector(enumerator.Current);

		while (enumerator.MoveNext())
		{
			var current = enumerator.Current;
			
			var max = maxSelector(current);
			if (max > result)
				result = max;
		}

		return result;
	}

	public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source) where T : class
	{
		return source.Where(s => s != null);
	}

	/// <summary>
	/// True only for exactly one element. With two or more, it returns false but result still holds
	/// the first element; an empty source gives default.
	/// </summary>
	[MustUseReturnValue]
	public static bool TryGetSingle<T>(this IEnumerable<T> source, [MaybeNullWhen(false)] out T result)
	{
		ThrowIf.Argument.IsNull(source, nameof(source));
		using var enumerator = source.GetEnumerator();

		if (!enumerator.MoveNext())
		{
			result = default;
			return false;
		}

		result = enumerator.Current;
		return !enumerator.MoveNext();
	}
}
