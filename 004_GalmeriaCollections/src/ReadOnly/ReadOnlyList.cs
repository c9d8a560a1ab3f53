/*
 * Wraps any IReadOnlyList in a stack-only view that offers Count, the indexer and allocation-free
 * foreach, with implicit conversions from List and arrays. The enumerator steps through indices of
 * the same live list instead of copying it.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Collections.ReadOnly
{
    public readonly ref struct ReadOnlyList<T>
    {
        private readonly IReadOnlyList<T> _list;

        public ReadOnlyList(IReadOnlyList<T> list)
        {
            Guard.ThrowIf.Argument.IsNull(list, nameof(list));

            _list = list;
        }

        public static implicit operator ReadOnlyList<T>(List<T> list)
        {
            Guard.ThrowIf.Argument.IsNull(list, nameof(list));
            return new ReadOnlyList<T>(list);
        }

        public static implicit operator ReadOnlyList<T>(T[] list)
        {
            Guard.ThrowIf.Argument.IsNull(list, nameof(list));
            return new ReadOnlyList<T>(list);
        }

        public int Count => _list.Count;
        public T this[int index] => _list[index];

        public Enumerator GetEnumerator()
        {
            return new Enumerator(_list);
        }

        public struct Enumerator : IEnumerator<T>
        {
            private readonly IReadOnlyList<T> _list;
            private int _index;

            internal Enumerator(IReadOnlyList<T> list)
            {
                Guard.ThrowIf.Argument.IsNull(list, nameof(list));

                _list = list;
                // -1 sits before the first element, so the first MoveNext lands on index 0.
                _index = -1;
            }

            public T Current => _list[_index];
            object IEnumerator.Current => _list[_index];

            public bool MoveNext()
            {
                var nextIndex = _index + 1;
                // Past the end, the index stays at Count, so later calls keep returning false. For
                // Count 2 the calls give 0, then 1, then false with index 2, and an empty list
                // returns false at once. No version is checked, so changes made to the list during
                // a walk go unnoticed.
                if (nextIndex >= _list.Count)
                {
                    _index = _list.Count;
                    return false;
                }

                _index = nextIndex;
                return true;
            }

            public void Reset()
            {
                _index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
