/*
 * Gives arrays in-place edits (rotate, swap, reverse, sort by key descending) and copying helpers
 * (reverse copy, slice), plus reference search, subsequence search and a builder refill. The
 * methods do not call one another; the only shared member is the NotFound sentinel that
 * NaiveSubsequenceIndexOf returns when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class ArrayExtensions {
        /// <summary>
        /// -1 can never be a valid start index, so callers test the search result against it.
        /// </summary>
        public const int NotFound = -1;

        /// <summary>
        /// Moves the last element to the front and shifts the rest up by one: [1,2,3,4] becomes
        /// [4,1,2,3]. Array.Copy handles the overlapping source and destination as if through a
        /// temporary buffer, so the shift does not smear one value across the array. Arrays of
        /// length 0 or 1 are left as they are.
        /// </summary>
        public static void RotateOneStepToTheRight<T>(this T[] array) {
            if (array.Length <= 1) {
                return;
            }
            var lastElement = array[^1];
            Array.Copy(array, 0, array, 1, array.Length - 1);
            array[0] = lastElement;
        }

        public static void Swap<T>(this T[] target, int left, int right) {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            // Both indices must lie in 0..Length-1; equal indices leave the array unchanged.
            Guard.ThrowIf.Variable.OutOfRange(left, 0, target.Length - 1, nameof(left));
            Guard.ThrowIf.Variable.OutOfRange(right, 0, target.Length - 1, nameof(right));
            var tmp = target[left];
            target[left] = target[right];
            target[right] = tmp;
        }

        public static T[] ReverseInplace<T>(this T[] array) {
            Guard.ThrowIf.Argument.IsNull(array, nameof(array));
            // Array.Reverse changes the passed array, and the same instance is returned, so the
            // caller's array is modified.
            Array.Reverse(array);
            return array;
        }

        [Pure]
        public static T[] Reverse<T>(this T[] array) {
            Guard.ThrowIf.Argument.IsNull(array, nameof(array));
            var result = new T[array.Length];
            for (var i = 0; i < array.Length; i++) {
                // Element i lands at Length-1-i: for length 4, index 0 goes to 3 and index 3 to 0;
                // the input array stays untouched.
                result[array.Length - i - 1] = array[i];
            }

            return result;
        }

        [Pure]
        public static T[] SubArray<T>(this T[] data, int index, int length) {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));
            // index must lie inside the array and length be non-negative; Array.Copy then throws
            // if index+length runs past the end. Example: data of length 5, index 3, length 2
            // copies elements 3 and 4.
            Guard.ThrowIf.Variable.OutOfRange(index, 0, data.Length - 1, nameof(index));
            Guard.ThrowIf.Argument.Negative(length, nameof(length));
            var result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        [Pure]
        public static bool ContainsReference<T>(this T[] hay, T needle) where T : class {
            Guard.ThrowIf.Argument.IsNull(hay, nameof(hay));
            foreach (var item in hay) {
                if (ReferenceEquals(item, needle)) {
                    return true;
                }
            }
            return false;
        }

        public static void Set<T>(this ImmutableArray<T>.Builder self, IEnumerable<T> source) {
            Guard.ThrowIf.Argument.IsNull(self, nameof(self));
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // Clearing first leaves the builder holding exactly the items of source, in their
            // order.
            self.Clear();
            self.AddRange(source);
        }

        /// <summary>
        ///     You better use this method for very small collections (haystack.Length &lt;= 15) and short patterns.
        /// </summary>
        [Pure]
        public static int NaiveSubsequenceIndexOf<T>(this T[] self, params T[] needle) {
            if (self.Length < needle.Length) {
                return NotFound; // completely unjustified check.
            }
            // each index can be a potential start
            for (var potentialStart = 0; potentialStart < self.Length - needle.Length + 1; potentialStart++) {
                // Start positions run from 0 to Length-needle.Length: a haystack of 5 and a needle
                // of 2 try starts 0..3. An empty needle never enters the inner loop, so it matches
                // at 0.
                var match = true;
                for (var patternIndex = 0; patternIndex < needle.Length; patternIndex++) {
                    // Equals is called on the haystack element, so that element's own Equals
                    // override decides the match.
                    if (!self[potentialStart + patternIndex].Equals(needle[patternIndex])) {
                        match = false;
                        break; // break inner
                    }
                }

                if (match) {
                    return potentialStart;
                }
            }
            // ReSharper disable once RedundantJumpStatement
            return NotFound;
        }

        public static void SortByDescending<TKey, TValue>(this TValue[] self, Func<TValue, TKey> keySelector) {
            Guard.ThrowIf.Argument.IsNull(self, nameof(self));
            Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
            // Passing right before left reverses the default ascending order, so keys 1,3,2 sort
            // to 3,2,1. Array.Sort is not stable, so elements with equal keys may change relative
            // order, and keySelector runs twice per comparison.
            var comparer = Comparer<TKey>.Default;
            // ReSharper disable once RedundantArgumentDefaultValue
            Array.Sort(self, (left, right) => comparer.Compare(keySelector(right), keySelector(left)));
        }
    }
}
