/*
 * Exposes a read-only dictionary as a struct enumerator of key-value pairs by forwarding every
 * member to the dictionary's own enumerator, which is taken once at construction.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Collections.Enumerators
{
    /// <summary>
    /// Enumerates an <see cref="IReadOnlyDictionary{TKey,TValue}"/> through its own enumerator.
    /// </summary>
    public struct ReadOnlyDictionaryEnumerator<TKey, TValue> : IEnumerator<KeyValuePair<TKey, TValue>>
    {
        /// <summary>
        /// Held by interface reference, so copies of this struct share one position and one
        /// Dispose.
        /// </summary>
        private readonly IEnumerator<KeyValuePair<TKey, TValue>> _enumerator;

        public ReadOnlyDictionaryEnumerator(IReadOnlyDictionary<TKey, TValue> dictionary)
        {
            Guard.ThrowIf.Argument.IsNull(dictionary);
            _enumerator = dictionary.GetEnumerator();
        }

        public KeyValuePair<TKey, TValue> Current => _enumerator.Current;

        object IEnumerator.Current => Current;

        public bool MoveNext() => _enumerator.MoveNext();

        public void Reset() => _enumerator.Reset();

        public void Dispose() => _enumerator.Dispose();
    }
}
