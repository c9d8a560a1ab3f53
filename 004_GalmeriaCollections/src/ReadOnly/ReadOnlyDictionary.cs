/*
 * Presents a Dictionary through a stack-only view that allows lookups, counts, keys, values and
 * foreach, but has no members that add, remove or replace entries. It holds a reference to the
 * caller's dictionary rather than a copy, so later changes to that dictionary show through it. As
 * a ref struct it cannot be boxed, stored in a class field or captured by a lambda.
 */
using System.Collections.Generic;

namespace Galmeria.Collections.ReadOnly
{
    public readonly ref struct ReadOnlyDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _dictionary;

        public ReadOnlyDictionary(Dictionary<TKey, TValue> dictionary)
        {
            Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));

            _dictionary = dictionary;
        }

        public int Count => _dictionary.Count;
        /// <summary>
        /// Throws KeyNotFoundException for a missing key, so use TryGetValue when a key may be
        /// absent.
        /// </summary>
        public TValue this[TKey key] => _dictionary[key];
        public IEnumerable<TKey> Keys => _dictionary.Keys;
        public IEnumerable<TValue> Values => _dictionary.Values;

        public static implicit operator ReadOnlyDictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
        {
            Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));
            return new ReadOnlyDictionary<TKey, TValue>(dictionary);
        }

        public Enumerator GetEnumerator()
        {
            return new Enumerator(_dictionary);
        }

        public bool ContainsKey(TKey key)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            return _dictionary.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            return _dictionary.TryGetValue(key, out value);
        }

        public struct Enumerator
        {
            /// <summary>
            /// Not readonly, because Dictionary's enumerator is a mutable struct: with a readonly
            /// field, MoveNext would advance a defensive copy and iteration would never move
            /// forward.
            /// </summary>
            private Dictionary<TKey, TValue>.Enumerator _dictionaryEnumerator;

            internal Enumerator(Dictionary<TKey, TValue> dictionary)
            {
                Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));
                _dictionaryEnumerator = dictionary.GetEnumerator();
            }

            public KeyValuePair<TKey, TValue> Current => _dictionaryEnumerator.Current;
            public bool MoveNext() => _dictionaryEnumerator.MoveNext();
        }
    }
}
