using System.Collections;
using System.Collections.Generic;

namespace Galmeria.StructLinq
{
    /// <summary>
    /// An enumerable over a struct enumerator: <c>foreach</c> uses <see cref="GetEnumerator"/> without boxing;
    /// LINQ still works through <see cref="IEnumerable{T}"/>. Each enumeration starts from a copy of the
    /// enumerator given to the constructor.
    /// </summary>
    public readonly struct StructEnumerable<T, TEnumerator> : IEnumerable<T>
        where TEnumerator : IEnumerator<T>
    {
        private readonly TEnumerator _enumerator;

        public StructEnumerable(TEnumerator enumerator) => _enumerator = enumerator;

        public TEnumerator GetEnumerator() => _enumerator;

        IEnumerator<T> IEnumerable<T>.GetEnumerator() => _enumerator;

        IEnumerator IEnumerable.GetEnumerator() => _enumerator;
    }

    /// <summary>
    /// An enumerable over an enumerator known only by its interface.
    /// </summary>
    public readonly struct StructEnumerable<T> : IEnumerable<T>
    {
        private readonly IEnumerator<T> _enumerator;

        public StructEnumerable(IEnumerator<T> enumerator)
        {
            Guard.ThrowIf.Argument.IsNull(enumerator);
            _enumerator = enumerator;
        }

        public IEnumerator<T> GetEnumerator() => _enumerator;

        IEnumerator IEnumerable.GetEnumerator() => _enumerator;
    }
}
