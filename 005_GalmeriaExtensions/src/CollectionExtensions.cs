/*
 * Adds or removes a sequence of items on any ICollection one item at a time, through the
 * collection's own Add and Remove. Both methods take an indexed loop when the input is an
 * IReadOnlyList and plain enumeration otherwise; the outcome is the same either way.
 */
using System.Collections.Generic;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class CollectionExtensions {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> toAdd) {
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(toAdd, nameof(toAdd));
            // The list branch walks by index instead of through an enumerator; items are still
            // added in list order.
            if (toAdd is IReadOnlyList<T> list) {
                for (var i = 0; i < list.Count; i++) {
                    collection.Add(list[i]);
                }
            }
            else {
                foreach (var item in toAdd) {
                    collection.Add(item);
                }
            }
        }

        public static void RemoveRange<T>(this ICollection<T> target, IEnumerable<T> range) {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            Guard.ThrowIf.Argument.IsNull(range, nameof(range));
            if (range is IReadOnlyList<T> list) {
                for (var i = 0; i < list.Count; i++) {
                    // Remove's result is discarded, so items missing from target are skipped
                    // silently; each entry in range removes at most one match, so a value listed
                    // twice can remove two copies.
                    target.Remove(list[i]);
                }
            }
            else {
                foreach (var item in range) {
                    target.Remove(item);
                }
            }
        }
    }
}
