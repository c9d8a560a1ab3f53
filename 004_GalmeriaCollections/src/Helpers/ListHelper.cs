/*
 * Search and comparison helpers that walk an IReadOnlyList by index rather than through an
 * enumerator. Each method scans from index 0 upward and returns as soon as its answer is known.
 * The single-match search reports a second match by throwing through ThrowHelper rather than
 * returning false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Collections.Helpers;

public sealed class ListHelper
{
    public static bool TryGetFirst<T>(
        IReadOnlyList<T> list, Func<T, bool> predicate, [MaybeNullWhen(false)] out T result)
    {
        // The predicate is checked before the loop, so a null predicate throws even for an empty
        // list.
        Guard.ThrowIf.Argument.IsNull(predicate);
        for (var i = 0; i < list.Count; i++)
        {
            if (predicate(list[i]))
            {
                result = list[i];
                return true;
            }
        }

        result = default;
        return false;
    }

    /// <summary>
    /// A match is accepted only after every later element has been tested; a second match throws.
    /// E.g. for [1, 2, 4] with an even test, 2 matches at index 1, the inner loop then finds 4 and
    /// throws.
    /// </summary>
    public static bool TryGetSingle<T>(
        IReadOnlyList<T> list, Func<T, bool> predicate, [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        for (var i = 0; i < list.Count; i++)
        {
            result = list[i];

            if (predicate(result))
            {
                for (var j = i + 1; j < list.Count; j++)
                {
                    if (predicate(list[j]))
                    {
                        result = default;
                        ThrowHelper.ThrowMoreThanOneMatchException();
                    }
                }

                return true;
            }
        }

        // Reached for an empty list or when nothing matches; result then holds default(T).
        result = default;
        return false;
    }

    /// <summary>
    /// Lengths are compared first, so lists of different size return false without testing any
    /// element.
    /// </summary>
    public static bool SequenceEqual<T>(
        IReadOnlyList<T> list1, IReadOnlyList<T> list2, IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsNull(list2);
        Guard.ThrowIf.Argument.IsNull(list1);

        // Without a comparer, EqualityComparer<T>.Default decides equality.
        comparer ??= EqualityComparer<T>.Default;

        var length = list1.Count;
        if (length != list2.Count)
            return false;

        for (int i = 0; i < length; i++)
        {
            if (!comparer.Equals(list1[i], list2[i]))
                return false;
        }

        return true;
    }

    /// <summary>
    /// An empty list gives true, since no element can fail the predicate.
    /// </summary>
    public static bool All<T>(IReadOnlyList<T> list, Func<T, bool> predicate)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!predicate(list[i]))
                return false;
        }

        return true;
    }
}
