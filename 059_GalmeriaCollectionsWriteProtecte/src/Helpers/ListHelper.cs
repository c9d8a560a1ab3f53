/*
 * Index-based searches and comparisons over IReadOnlyList<T> that read elements through Count and
 * the indexer rather than through an enumerator. TryGetFirst scans forward and TryGetLast scans
 * backward, and each stops at its first match. TryGetSingle also scans the rest of the list so
 * that it can reject a second match.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Collections.WriteProtected.Helpers;

public sealed class ListHelper
{
    public static bool TryGetFirst<T>(IReadOnlyList<T> list, Predicate<T> predicate, [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        for (var i = 0; i < list.Count; i++)
        {
            var elem = list[i];
            if (!predicate(elem))
                continue;

            result = elem;
            return true;
        }

        result = default;
        return false;
    }

    public static bool TryGetLast<T>(IReadOnlyList<T> list, Predicate<T> predicate, [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        // Scanning from Count - 1 downward returns the match nearest the end; an empty list skips
        // the loop and returns false.
        for (var i = list.Count - 1; i >= 0; i--)
        {
            var elem = list[i];
            if (!predicate(elem))
                continue;

            result = elem;
            return true;
        }

        result = default;
        return false;
    }

    public static bool TryGetSingle<T>(IReadOnlyList<T> list, Predicate<T> predicate, [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        for (var i = 0; i < list.Count; i++)
        {
            result = list[i];
            if (!predicate(result))
                continue;

            // After the first match the remainder is scanned: for [1, 2, 3] with x > 1, the match
            // 2 is followed by 3, so the method throws instead of returning.
            for (var j = i + 1; j < list.Count; j++)
            {
                var elem = list[j];
                if (!predicate(elem))
                    continue;

                result = default;
                ThrowHelper.ThrowMoreThanOneMatchException();
            }

            return true;
        }

        result = default;
        return false;
    }

    public static bool SequenceEqual<T>(IReadOnlyList<T> list1, IReadOnlyList<T> list2, IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsNull(list2);
        Guard.ThrowIf.Argument.IsNull(list1);

        comparer ??= EqualityComparer<T>.Default;

        var count = list1.Count;
        // Lists with different counts return false before any element is compared.
        if (count != list2.Count)
            return false;

        for (var i = 0; i < count; i++)
            if (!comparer.Equals(list1[i], list2[i]))
                return false;

        return true;
    }

    public static bool All<T>(IReadOnlyList<T> list, Predicate<T> predicate)
    {
        // An empty list returns true without calling the predicate.
        for (var i = 0; i < list.Count; i++)
        {
            if (!predicate(list[i]))
                return false;
        }

        return true;
    }
}
