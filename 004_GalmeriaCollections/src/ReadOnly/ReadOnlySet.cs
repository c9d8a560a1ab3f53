/*
 * Gives a stack-only view over a HashSet that answers membership, count and set-relation queries
 * and supports foreach, with no way to change the set. Each query is passed to the wrapped set,
 * which is held by reference. The view therefore reflects later changes and compares items with
 * that set's own equality comparer.
 */
using System.Collections.Generic;

namespace Galmeria.Collections.ReadOnly
{
    public readonly ref struct ReadOnlySet<T>
    {
        private readonly HashSet<T> _set;

        public ReadOnlySet(HashSet<T> hashSet)
        {
            Guard.ThrowIf.Argument.IsNull(hashSet, nameof(hashSet));
            _set = hashSet;
        }

        public int Count => _set.Count;

        public static implicit operator ReadOnlySet<T>(HashSet<T> set)
        {
            Guard.ThrowIf.Argument.IsNull(set, nameof(set));
            return new ReadOnlySet<T>(set);
        }

        public Enumerator GetEnumerator()
        {
            return new Enumerator(_set);
        }

        /// <summary>
        /// Unlike the relation methods, this one does not pass its argument to the guard, so a null
        /// item goes straight to HashSet, which allows null elements.
        /// </summary>
        public bool Contains(T item)
        {
            return _set.Contains(item);
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return _set.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return _set.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return _set.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return _set.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return _set.Overlaps(other);
        }

        /// <summary>
        /// Duplicates in other are ignored, so for the set {1, 2} the input [2, 1, 1] gives true.
        /// IsProperSubsetOf instead needs an extra element: [1, 2, 3] gives true and [1, 2] gives
        /// false.
        /// </summary>
        public bool SetEquals(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return _set.SetEquals(other);
        }

        public struct Enumerator
        {
            /// <summary>
            /// Not readonly, so MoveNext advances this mutable struct in place rather than a
            /// defensive copy.
            /// </summary>
            private HashSet<T>.Enumerator _setEnumerator;

            internal Enumerator(HashSet<T> set)
            {
                Guard.ThrowIf.Argument.IsNull(set, nameof(set));
                _setEnumerator = set.GetEnumerator();
            }

            public T Current => _setEnumerator.Current;
            public bool MoveNext() => _setEnumerator.MoveNext();
        }
    }
}
