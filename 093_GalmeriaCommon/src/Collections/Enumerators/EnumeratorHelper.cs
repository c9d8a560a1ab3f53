/*
 * Runs single-pass queries (first, last, single match, all, maximum) directly on an enumerator
 * rather than on a sequence. Each query pulls elements with MoveNext and stops as soon as its
 * answer is known. It leaves the enumerator disposed through a using block, even when a predicate
 * or selector throws, so the caller must not touch the enumerator afterwards. Reset is the
 * exception: it neither moves nor disposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Collections.Enumerators
{
    /// <summary>
    /// LINQ-like queries over an enumerator (static or extension calls). Each method consumes and
    /// disposes the enumerator it is given.
    /// </summary>
    public static class EnumeratorHelper
    {
        /// <summary>
        /// Resets a struct enumerator stored in a field in place (BCL struct enumerators implement
        /// Reset only explicitly).
        /// </summary>
        public static void Reset<TEnumerator>(ref TEnumerator enumerator)
            where TEnumerator : IEnumerator
            => enumerator.Reset();

        /// <summary>
        /// Passing a struct enumerator boxes a copy, so the caller's own variable is neither
        /// advanced nor disposed. For a wrapper that holds an inner enumerator by reference, that
        /// inner enumerator is still disposed.
        /// </summary>
        public static bool TryGetFirst<T>(this IEnumerator<T> enumerator, [MaybeNullWhen(false)] out T result)
        {
            using (enumerator)
            {
                if (enumerator.MoveNext())
                {
                    result = enumerator.Current;
                    return true;
                }
            }

            result = default;
            return false;
        }

        /// <summary>
        /// Stops at the first element the predicate accepts: for 1, 4, 6 with an even test the
        /// result is 4, and 6 is never read.
        /// </summary>
        public static bool TryGetFirst<T>(this IEnumerator<T> enumerator, Predicate<T> predicate, [MaybeNullWhen(false)] out T result)
        {
            Guard.ThrowIf.Argument.IsNull(predicate);

            using (enumerator)
            {
                while (enumerator.MoveNext())
                {
                    if (predicate(enumerator.Current))
                    {
                        result = enumerator.Current;
                        return true;
                    }
                }
            }

            result = default;
            return false;
        }

        public static bool TryGetLast<T>(this IEnumerator<T> enumerator, [MaybeNullWhen(false)] out T result)
        {
            using (enumerator)
            {
                if (!enumerator.MoveNext())
                {
                    result = default;
                    return false;
                }

                result = enumerator.Current;
                // Only the enumerator is at hand, so the whole sequence is walked even when it is
                // a list, and the last assignment wins.
                while (enumerator.MoveNext())
                    result = enumerator.Current;
            }

            return true;
        }

        /// <summary>
        /// False when nothing matches; a second match throws <see cref="InvalidOperationException"/>.
        /// </summary>
        public static bool TryGetSingle<T>(this IEnumerator<T> enumerator, Predicate<T> predicate, [MaybeNullWhen(false)] out T result)
        {
            Guard.ThrowIf.Argument.IsNull(predicate);

            using (enumerator)
            {
                while (enumerator.MoveNext())
                {
                    if (!predicate(enumerator.Current))
                        continue;

                    result = enumerator.Current;
                    // After a match the rest of the sequence is scanned to prove uniqueness: with
                    // an even test, 1, 2, 3 gives 2 and true, while 1, 2, 4 throws on reaching 4.
                    while (enumerator.MoveNext())
                    {
                        if (predicate(enumerator.Current))
                            throw new InvalidOperationException("Sequence contains more than one matching element");
                    }

                    return true;
                }
            }

            result = default;
            return false;
        }

        /// <summary>
        /// An empty sequence gives true; otherwise the first failing element ends the walk with
        /// false.
        /// </summary>
        public static bool All<T>(this IEnumerator<T> enumerator, Predicate<T> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(predicate);

            using (enumerator)
            {
                while (enumerator.MoveNext())
                {
                    if (!predicate(enumerator.Current))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> on an empty sequence, like Enumerable.Max.
        /// </summary>
        public static int Max<T>(this IEnumerator<T> enumerator, Func<T, int> selector)
        {
            Guard.ThrowIf.Argument.IsNull(selector);

            using (enumerator)
            {
                if (!enumerator.MoveNext())
                    throw new InvalidOperationException("Sequence contains no elements");

                // The first element seeds the maximum, so all-negative inputs work too: selector
                // results 3, 7, 5 keep 3, raise it to 7, then keep 7.
                int max = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    int value = selector(enumerator.Current);
                    if (value > max)
                        max = value;
                }

                return max;
            }
        }
    }
}
