/*
 * Dictionary helpers for looking up, removing, adding when absent and comparing two dictionaries
 * entry by entry. Each SameAs overload first compares counts, then checks that every sender key
 * exists in other with a matching value. The overloads differ only in how values are matched:
 * static Equals, a delegate or an IEqualityComparer.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class DictionaryExtensions {
        [MustUseReturnValue]
        public static TValue RemoveAndGet<TKey, TValue>(this Dictionary<TKey, TValue> target, TKey key) {
            // Reading before removing lets the removed value be returned; a missing key throws
            // KeyNotFoundException and leaves the dictionary unchanged.
            if (target.TryGetValue(key, out var value)) {
                target.Remove(key);
                return value;
            }
            throw new KeyNotFoundException();
        }

        [MustUseReturnValue]
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> target, TKey key, TValue @new) {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            // An existing value wins; @new is stored and returned only when the key is absent, but
            // the caller has built it either way.
            if (target.TryGetValue(key, out var value)) {
                return value;
            }
            target.Add(key, @new);
            return @new;
        }

        [MustUseReturnValue]
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> target, TKey key,
                                                    System.Func<TValue> generate) {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            Guard.ThrowIf.Argument.IsNull(generate, nameof(generate));
            if (target.TryGetValue(key, out var value)) {
                return value;
            }
            // generate runs only for a missing key; if it inserts that same key itself, the
            // following Add throws ArgumentException.
            var @new = generate();
            target.Add(key, @new);
            return @new;
        }

        [Pure]
        public static TValue? GetOrNull<TKey, TValue>(this Dictionary<TKey, TValue> target, TKey key)
            where TKey : class
            where TValue : class {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            // A null dictionary is treated like one without the key and yields null.
            if (target is not null && target.TryGetValue(key, out var value)) {
                return value;
            }
            return null;
        }

        [Pure]
        public static bool SameAs<TKey, TValue>(this Dictionary<TKey, TValue> sender, Dictionary<TKey, TValue> other) {
            Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            // Equal counts plus every sender key found in other means other holds no extra keys,
            // given both dictionaries use the same key comparer.
            if (sender.Count != other.Count) {
                return false;
            }
            // Returns false at the first key missing from other or the first value that differs.
            foreach (var keyValuePair in sender) {
                if (other.TryGetValue(keyValuePair.Key, out var otherVal)) {
                    // A null value in sender matches only a null value in other.
                    if (Equals(keyValuePair.Value, otherVal)) {
                        continue;
                    }
                }
                return false;
            }
            return true;
        }

        [Pure]
        public static bool SameAs<TKey, TValue>(this IDictionary<TKey, TValue> sender, IDictionary<TKey, TValue> other) {
            Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            if (sender.Count != other.Count) {
                return false;
            }

            // All stops at the first failing entry; static Equals calls the value's Equals
            // override and boxes value types.
            var allSame = sender.All(kv => other.TryGetValue(kv.Key, out var otherValue) && Equals(kv.Value, otherValue));
            if (allSame) {
                return true;
            }
            return false;
        }

        [Pure]
        public static bool SameAs<TKey, TValue>(this Dictionary<TKey, TValue> sender, Dictionary<TKey, TValue> other,
                                                System.Func<TValue, TValue, bool> areSame) {
            Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            Guard.ThrowIf.Argument.IsNull(areSame, nameof(areSame));
            if (sender.Count != other.Count) {
                return false;
            }
            foreach (var keyValuePair in sender) {
                if (!other.TryGetValue(keyValuePair.Key, out var otherVal)) {
                    return false;
                }
                // areSame decides only value equality; keys are still looked up with other's own
                // key comparer.
                if (!areSame(keyValuePair.Value, otherVal)) {
                    return false;
                }
            }
            return true;
        }

        [Pure]
        public static bool SameAs<TKey, TValue>(this Dictionary<TKey, TValue> sender, Dictionary<TKey, TValue> other,
                                                IEqualityComparer<TValue> comparer) {
            Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            if (sender.Count != other.Count) {
                return false;
            }
            foreach (var keyValuePair in sender) {
                if (!other.TryGetValue(keyValuePair.Key, out var otherVal)) {
                    return false;
                }
                // comparer decides value equality only; two empty dictionaries return true without
                // calling it.
                if (!comparer.Equals(keyValuePair.Value, otherVal)) {
                    return false;
                }
            }
            return true;
        }
    }
}
