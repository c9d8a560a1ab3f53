/*
 * Converts sequences, lists, sets and dictionaries into a ConstantDictionary by running a key
 * selector and a value selector over each source element. Each public overload either checks its
 * argument and forwards, or picks a typed fast path. Every path ends the same way: size a
 * ConstantDictionary builder when the element count is known up front, add one key/value pair per
 * element in the source's enumeration order, then call MoveToConstant. Overloads without a value
 * selector pass an identity lambda, so each source element becomes its own value. Overloads
 * without a comparer pass null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;

namespace Galmeria.Collections.WriteProtected.Constant.Dictionary
{
    public static class ConstantDictionaryExtensions
    {
        #region ToConstantDictionary(IEnumerable)

        public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
            this IEnumerable<TSource> items,
            Func<TSource, TKey> keySelector)
        {
            // The identity lambda makes each source element the value stored under its selected
            // key, so TValue equals TSource here.
            return ToConstantDictionary(items, keySelector, value => value);
        }

        public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
            this IEnumerable<TSource> items,
            Func<TSource, TKey> keySelector,
            IEqualityComparer<TKey>? comparer)
        {
            return ToConstantDictionary(items, keySelector, value => value, comparer);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this IEnumerable<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector)
        {
            // This forwards with a null comparer, so key equality is whatever the builder uses
            // when given none.
            return items.ToConstantDictionary(keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this IEnumerable<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            // A null items fails every `is` test and drops through to
            // EnumerableToConstantDictionary, where the null guards run. The list test comes
            // first, so arrays and List<T> take the indexed path. HashSet and ImmutableHashSet are
            // not read-only lists, so the order of the two set checks does not change which branch
            // runs.
            if (items is IReadOnlyList<TSource> list)
            {
                return ListToConstantDictionary(list, keySelector, valueSelector, comparer);
            }

            if (items is HashSet<TSource> hashSet)
            {
                // The set's Count is known without enumerating, so the builder is presized to
                // exactly one slot per element. Unlike the list and fallback paths, this branch
                // runs no null check on the selectors before calling them.
                var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(hashSet.Count, comparer);
                foreach (var item in hashSet)
                {
                    // C# evaluates arguments left to right, so for each element keySelector runs
                    // before valueSelector, and each runs once.
                    builder.Add(keySelector(item), valueSelector(item));
                }

                return builder.MoveToConstant();
            }

            if (items is ImmutableHashSet<TSource> immutableHashSet)
            {
                // The immutable set's Count is also known up front and is used as the capacity, as
                // in the HashSet branch.
                var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(immutableHashSet.Count, comparer);
                foreach (var item in immutableHashSet)
                {
                    builder.Add(keySelector(item), valueSelector(item));
                }

                return builder.MoveToConstant();
            }

            return EnumerableToConstantDictionary(items, keySelector, valueSelector, comparer);
        }

        #endregion

        #region ToConstantDictionary(IEnumerable<KeyValuePair>)

        public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(
            this IEnumerable<KeyValuePair<TKey, TValue>> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
        {
            return ToConstantDictionary(items, keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(
            this IEnumerable<KeyValuePair<TKey, TValue>> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector,
            IEqualityComparer<TKeyTo>? comparer)
        {
            // Dictionary and ImmutableDictionary expose Count, so they get a presized builder. Any
            // other pair sequence, including a null one, goes to the general enumerable path.
            if (items is Dictionary<TKey, TValue> dictionary)
            {
                var builder = ConstantDictionary.CreateBuilder<TKeyTo, TValueTo>(dictionary.Count, comparer);
                foreach (var keyValue in dictionary)
                {
                    // Both selectors receive the whole source pair. For example, keySelector kv =>
                    // kv.Value with valueSelector kv => kv.Key turns {1:"x", 2:"y"} into {"x":1,
                    // "y":2}. If two source pairs map to equal target keys under the comparer,
                    // builder.Add decides what happens.
                    builder.Add(keySelector(keyValue), valueSelector(keyValue));
                }

                return builder.MoveToConstant();
            }

            if (items is ImmutableDictionary<TKey, TValue> immutableDictionary)
            {
                var builder = ConstantDictionary.CreateBuilder<TKeyTo, TValueTo>(immutableDictionary.Count, comparer);
                foreach (var keyValue in immutableDictionary)
                {
                    builder.Add(keySelector(keyValue), valueSelector(keyValue));
                }

                return builder.MoveToConstant();
            }

            return EnumerableToConstantDictionary(items, keySelector, valueSelector, comparer);
        }

        #endregion

        #region Enumerable to ConstantDictionary

        /// <summary>
        /// This is the fallback for any sequence with no typed fast path. It validates all three
        /// reference arguments before it touches the sequence.
        /// </summary>
        private static ConstantDictionary<TKey, TValue> EnumerableToConstantDictionary<TSource, TKey, TValue>(
            IEnumerable<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));
            Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
            Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

            ConstantDictionary<TKey, TValue>.Builder builder;

            // TryGetNonEnumeratedCount succeeds only when the count is available without
            // iterating, for example on an ICollection<T>. A lazy iterator returns false, and the
            // builder then starts without a capacity hint. This keeps the method from enumerating
            // a sequence twice, once to count it and again to copy it.
            if (items.TryGetNonEnumeratedCount(out var capacity))
            {
                builder = ConstantDictionary.CreateBuilder<TKey, TValue>(capacity, comparer);
            }
            else
            {
                builder = ConstantDictionary.CreateBuilder<TKey, TValue>(comparer);
            }

            // The sequence is enumerated exactly once, here. Any side effects of a deferred query,
            // or exceptions thrown by the selectors, surface during this loop, before
            // MoveToConstant is reached.
            foreach (var item in items)
            {
                builder.Add(keySelector(item), valueSelector(item));
            }

            // The builder is local and is not used after MoveToConstant, so nothing else keeps a
            // reference to the state it hands over.
            return builder.MoveToConstant();
        }

        #endregion

        #region ToConstantDictionary(ReadOnlyList)

        public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
            this ReadOnlyList<TSource> items,
            Func<TSource, TKey> keySelector)
        {
            // ReadOnlyList is checked with IsStructNotInitialized against its IsValid flag. This
            // rejects an instance that was never set up before AsReadOnly is called on it. The
            // selector checks happen later, in ListToConstantDictionary.
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            // AsReadOnly supplies the IReadOnlyList view that the indexed helper needs. Passing
            // null means the builder is created with no explicit comparer.
            return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, null);
        }

        public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
            this ReadOnlyList<TSource> items,
            Func<TSource, TKey> keySelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, comparer);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this ReadOnlyList<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this ReadOnlyList<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, comparer);
        }

        #endregion

        #region ToConstantDictionary(ConstantList)

        public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
            this ConstantList<TSource> items,
            Func<TSource, TKey> keySelector)
        {
            // The ConstantList overloads repeat the ReadOnlyList pattern: a validity check on the
            // struct, then the shared indexed helper on its AsReadOnly view.
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, null);
        }

        public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
            this ConstantList<TSource> items,
            Func<TSource, TKey> keySelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, comparer);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this ConstantList<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this ConstantList<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, comparer);
        }

        #endregion

        #region List to ConstantDictionary

        /// <summary>
        /// This is the shared path for every list-shaped source: IReadOnlyList instances caught by
        /// the general overload, plus ReadOnlyList and ConstantList views.
        /// </summary>
        private static ConstantDictionary<TKey, TValue> ListToConstantDictionary<TSource, TKey, TValue>(
            IReadOnlyList<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));
            Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
            Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

            // Count is read once to size the builder, so a list of n elements reserves n entries
            // even if selected keys collide.
            var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count, comparer);

            // The indexed loop visits elements in order 0 to Count-1 without allocating an
            // enumerator. For example, ["a","bb","cc"] with keySelector s => s.Length gives
            // Add(1,"a"), Add(2,"bb"), Add(2,"cc"). What happens to the repeated key 2 is left to
            // builder.Add.
            for (var index = 0; index < items.Count; index++)
            {
                var item = items[index];
                builder.Add(keySelector(item), valueSelector(item));
            }

            return builder.MoveToConstant();
        }

        #endregion

        #region ToConstantDictionary(ReadOnlySet)

        public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(
            this ReadOnlySet<T> items,
            Func<T, TKey> keySelector)
        {
            // As with the list overloads, the struct's validity is checked here, and the selectors
            // are checked in the shared helper.
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, value => value, null);
        }

        public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(
            this ReadOnlySet<T> items,
            Func<T, TKey> keySelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, value => value, comparer);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(
            this ReadOnlySet<T> items,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(
            this ReadOnlySet<T> items,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, valueSelector, comparer);
        }

        #endregion

        #region ToConstantDictionary(ConstantSet)

        public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(
            this ConstantSet<T> items,
            Func<T, TKey> keySelector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            // A ConstantSet is passed where a ReadOnlySet is expected, so it goes through a
            // conversion to ReadOnlySet. The helper then re-checks IsValid on that converted
            // value.
            return ReadOnlySetToConstantDictionary(items, keySelector, value => value, null);
        }

        public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(
            this ConstantSet<T> items,
            Func<T, TKey> keySelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, value => value, comparer);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(
            this ConstantSet<T> items,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(
            this ConstantSet<T> items,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return ReadOnlySetToConstantDictionary(items, keySelector, valueSelector, comparer);
        }

        #endregion

        #region ReadOnlySet to ConstantDictionary

        /// <summary>
        /// Both ReadOnlySet and ConstantSet sources take this path. Because the parameter is a
        /// struct, the reference null check is replaced by the IsValid check.
        /// </summary>
        private static ConstantDictionary<TKey, TValue> ReadOnlySetToConstantDictionary<TSource, TKey, TValue>(
            ReadOnlySet<TSource> items,
            Func<TSource, TKey> keySelector,
            Func<TSource, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
            Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
            Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

            // The set's Count gives the capacity. Set elements are distinct, but the keys chosen
            // from them need not be, so fewer entries may end up stored than were reserved.
            var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count, comparer);
            // Elements are visited in the set's own enumeration order, which sets the order in
            // which the builder receives its pairs.
            foreach (var item in items)
            {
                builder.Add(keySelector(item), valueSelector(item));
            }

            return builder.MoveToConstant();
        }

        #endregion

        #region ToConstantDictionary(ReadOnlyDictionary)

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(
            this IReadOnlyDictionary<TKey, TValue> items)
        {
            // Only the dictionary itself is checked here. Its keys and values are copied as they
            // are, so no selectors are involved.
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));

            // The Builder constructor that takes a dictionary is given no comparer. The
            // three-argument overload below is the one that lets the caller choose key equality
            // for the result.
            return new ConstantDictionary<TKey, TValue>.Builder(items).MoveToConstant();
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(
            this IReadOnlyDictionary<TKey, TValue> items,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));

            // The explicit comparer applies to the new dictionary's keys. If it treats keys as
            // equal that the source kept apart, for example under case-insensitive matching, the
            // builder constructor decides the outcome.
            return new ConstantDictionary<TKey, TValue>.Builder(items, comparer).MoveToConstant();
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(
            this ReadOnlyDictionary<TKey, TValue> items)
        {
            // A ReadOnlyDictionary that was never set up is rejected here, before AsReadOnly is
            // called on it.
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            // After the validity check, the conversion continues on the AsReadOnly view through
            // the parameterless ToConstantDictionary.
            return items.AsReadOnly().ToConstantDictionary();
        }

        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(
            this ReadOnlyDictionary<TKey, TValue> items,
            IEqualityComparer<TKey>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            return items.AsReadOnly().ToConstantDictionary(comparer);
        }

        #endregion

        #region ToConstantDictionary(ReadOnlyDictionary) with Key and Value selector

        public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(
            this ReadOnlyDictionary<TKey, TValue> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
        {
            // These selector overloads do no checks of their own. Validation of the struct and of
            // both selectors happens at the top of ReadOnlyDictionaryToConstantDictionary.
            return ReadOnlyDictionaryToConstantDictionary(items, keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(
            this ReadOnlyDictionary<TKey, TValue> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector,
            IEqualityComparer<TKeyTo>? comparer)
        {
            return ReadOnlyDictionaryToConstantDictionary(items, keySelector, valueSelector, comparer);
        }

        public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(
            this ConstantDictionary<TKey, TValue> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
        {
            // The ConstantDictionary source is passed where a ReadOnlyDictionary is expected, so
            // it is converted before the shared helper runs. Its IsValid flag is therefore checked
            // on the converted value.
            return ReadOnlyDictionaryToConstantDictionary(items, keySelector, valueSelector, null);
        }

        public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(
            this ConstantDictionary<TKey, TValue> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector,
            IEqualityComparer<TKeyTo>? comparer)
        {
            return ReadOnlyDictionaryToConstantDictionary(items, keySelector, valueSelector, comparer);
        }

        /// <summary>
        /// This projects every pair of a dictionary-shaped source into a new key and value,
        /// possibly of different types, using comparer to decide equality of the projected keys.
        /// </summary>
        private static ConstantDictionary<TKeyTo, TValueTo> ReadOnlyDictionaryToConstantDictionary<TKey, TValue, TKeyTo,
            TValueTo>(
            ReadOnlyDictionary<TKey, TValue> items,
            Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
            Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector,
            IEqualityComparer<TKeyTo>? comparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
            Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
            Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

            // The source Count sets the builder's capacity. Since keySelector may map distinct
            // source keys to equal target keys, this is an upper bound on the final size, not a
            // guarantee of it.
            var builder = ConstantDictionary.CreateBuilder<TKeyTo, TValueTo>(items.Count, comparer);

            foreach (var item in items)
            {
                // Each source pair is handed whole to both selectors, key selector first. So the
                // new key can come from the old value and the new value from the old key, which
                // inverts the mapping.
                builder.Add(keySelector(item), valueSelector(item));
            }

            return builder.MoveToConstant();
        }

        #endregion
    }
}
