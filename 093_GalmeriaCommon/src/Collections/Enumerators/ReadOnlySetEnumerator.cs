/*
 * Exposes a read-only set as a struct enumerator by forwarding every member to the set's own
 * enumerator, taken once in the constructor, which rejects a null set.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Collections.Enumerators
{
    /// <summary>
    /// Enumerates an <see cref="IReadOnlySet{T}"/> through its own enumerator (net10.0 only).
    /// </summary>
    public struct ReadOnlySetEnumerator<T> : IEnumerator<T>
    {
        /// <summary>
        /// An interface reference, so copies of this struct share its position.
        /// </summary>
        private readonly IEnumerator<T> _enumerator;

        public ReadOnlySetEnumerator(IReadOnlySet<T> set)
        {
            Guard.ThrowIf.Argument.IsNull(set);
            _enumerator = set.GetEnumerator();
        }

        public T Current => _enumerator.Current;

        object? IEnumerator.Current => Current;

        public bool MoveNext() => _enumerator.MoveNext();

        public void Reset() => _enumerator.Reset();

        public void Dispose() => _enumerator.Dispose();
    }
}
