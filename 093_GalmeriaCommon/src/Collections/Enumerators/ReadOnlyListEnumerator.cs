/*
 * Enumerates a read-only list through its indexer, keeping the position as an int in the struct,
 * where -1 stands before the first element.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Collections.Enumerators
{
    /// <summary>
    /// Walks an <see cref="IReadOnlyList{T}"/> by index, without allocating.
    /// </summary>
    public struct ReadOnlyListEnumerator<T> : IEnumerator<T>
    {
        private readonly IReadOnlyList<T> _list;
        /// <summary>
        /// Copies of the struct advance independently.
        /// </summary>
        private int _index;

        public ReadOnlyListEnumerator(IReadOnlyList<T> list)
        {
            Guard.ThrowIf.Argument.IsNull(list);
            _list = list;
            _index = -1;
        }

        public T Current => _list[_index];

        object? IEnumerator.Current => Current;

        public bool MoveNext()
        {
            // With three elements the index runs 0, 1, 2, then parks at 3, and every later call
            // returns false.
            if (_index + 1 >= _list.Count)
            {
                _index = _list.Count;
                return false;
            }

            _index++;
            return true;
        }

        public void Reset() => _index = -1;

        public void Dispose()
        {
        }
    }
}
