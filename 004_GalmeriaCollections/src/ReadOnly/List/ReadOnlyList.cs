using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Galmeria.Collections.Constant.Dictionary;
using Galmeria.Collections.Constant.List;
using Galmeria.Collections.Helpers;
using Galmeria.Collections.Interfaces;

namespace Galmeria.Collections.ReadOnly.List;

/// <summary>
/// Read-only list.
/// This is high-performance collection that can hold many elements or 0 elements (<see langword="Zero"/> memory).
/// </summary>
/// <typeparam name="T">Type of element in the collection.</typeparam>
public readonly ref struct ReadOnlyList<T>
{
    /// <summary>
    /// Any IReadOnlyList is accepted, so indexed access is used throughout, as in First, Last and
    /// Single, instead of enumeration.
    /// </summary>
    private readonly IReadOnlyList<T> _list;

    public ReadOnlyList(IReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        _list = list;
    }

    /// <summary>
    /// Return true if this read-only list is valid, increase performance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsValid => _list != null;

    /// <summary>
    /// Returns true if the list is empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEmpty => _list.Count == 0;

    /// <summary>
    /// Returns true if this read-only list is invalid or empty, increase performance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInvalidOrEmpty => _list == null || _list.Count == 0;


    /// <summary>
    /// Convert type <see cref="List{T}"/> to <see cref="ReadOnlyList{T}"/>.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(List<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Convert type <see cref="T"/>[] to <see cref="ReadOnlyList{T}"/>.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(T[] list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Convert type <see cref="ImmutableList{T}"/> to <see cref="ReadOnlyList{T}"/>.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(ImmutableList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Convert type <see cref="ImmutableArray{T}"/> to <see cref="ReadOnlyList{T}"/>.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(ImmutableArray<T> list)
    {
        // There is no null guard because ImmutableArray is a struct; whether a default
        // ImmutableArray gets through is left to the constructor guard.
        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Number of elements in the list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Count => _list.Count;

    /// <summary>
    /// Return an element at a specified index in a read-only list.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get.</param>
    /// <returns>The element at the specified index in the read-only list.</returns>
    /// <exception cref="IndexOutOfRangeException"> <paramref name="index"/> is less than 0 or index is equal to
    /// or greater than <see cref="Count"/></exception>
    public T this[int index] => _list[index];

    /// <summary>
    /// Try to get first element of read-only list.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public T First()
    {
        if (_list.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        return _list[0];
    }

    /// <summary>
    /// Try to get first element of read-only list.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public T First(Func<T, bool> predicate)
    {
        if (!ListHelper.TryGetFirst(_list, predicate, out var firstElement))
            ThrowHelper.ThrowNoMatchException();

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only list.
    /// </summary>
    /// <returns> Default value if sequence is empty or or haven't matches.</returns>
    public T FirstOrDefault()
    {
        return _list.Count == 0 ? default : _list[0];
    }

    /// <summary>
    /// Try to get first element of read-only list that match predicate.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    public T FirstOrDefault(Func<T, bool> predicate)
    {
        ListHelper.TryGetFirst(_list, predicate, out var firstElement);

        return firstElement;
    }

    /// <summary>
    /// Try to get last element of read-only list.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty.</exception>
    public T Last()
    {
        if (_list.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        // ^1 is the index of Count - 1; for three elements it reads index 2. The empty check above
        // keeps this from going out of range.
        return _list[^1];
    }

    /// <summary>
    /// Try to get last element of read-only list.
    /// </summary>
    /// <returns> Default value if sequence is empty.</returns>
    public T LastOrDefault()
    {
        return _list.Count == 0 ? default : _list[^1];
    }

    /// <summary>
    /// Check if all elements match predicate.
    /// </summary>
    public bool All(Func<T, bool> predicate)
    {
        return ListHelper.All(_list, predicate);
    }

    /// <summary>
    /// Check if the list contains the specified element.
    /// </summary>
    public bool Contains(T item)
    {
        return _list.Contains(item);
    }

    /// <summary>
    /// Try to get first element of read-only list.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or contains more than one element.</exception>
    public T Single()
    {
        if (_list.Count <= 1)
        {
            if (_list.Count == 0)
                ThrowHelper.ThrowNoElementsException();
        }
        else
            ThrowHelper.ThrowMoreThanOneElementException();

        // Reached only when Count is exactly 1, because the branches above throw for 0 and for
        // more than 1.
        return _list[0];
    }

    /// <summary>
    /// Try to get first element of read-only list.
    /// </summary>
    /// <returns> Default value if sequence is empty.</returns>
    /// <exception cref="InvalidOperationException"> if sequence contains more than one element.</exception>
    public T SingleOrDefault()
    {
        if (_list.Count <= 1)
        {
            if (_list.Count == 0)
                return default;
        }
        else
            ThrowHelper.ThrowMoreThanOneElementException();

        return _list[0];
    }

    /// <summary>
    /// Try to get first element of read-only list that match predicate.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty, haven't matches or contains more then one element that match predicate.</exception>
    public T Single(Func<T, bool> predicate)
    {
        // An empty list throws the no-elements exception, so the no-match exception below applies
        // only to a non-empty list.
        if (_list.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (!ListHelper.TryGetSingle(_list, predicate, out var singleElement))
            ThrowHelper.ThrowNoMatchException();

        return singleElement;
    }

    /// <summary>
    /// Try to get first element of read-only list that match predicate.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    /// <exception cref="InvalidOperationException"> if sequence contains more than one element that match predicate.</exception>
    public T SingleOrDefault(Func<T, bool> predicate)
    {
        ListHelper.TryGetSingle(_list, predicate, out var singleElement);

        return singleElement;
    }

    /// <summary>
    /// Check if at least one element in read-only list exists.
    /// </summary>
    /// <returns> True if at least one element in collection exists, otherwise false.</returns>
    public bool Any()
    {
        return _list.Count > 0;
    }

    /// <summary>
    /// Check if at least one element matches predicate.
    /// </summary>
    /// <returns>True if at least one element matches predicate, otherwise false.</returns>
    public bool Any(Func<T, bool> predicate)
    {
        return ListHelper.TryGetFirst(_list, predicate, out _);
    }

    public bool SequenceEqual(ReadOnlyList<T> listToCompare, IEqualityComparer<T> comparer = null) =>
        ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);

    public bool SequenceEqual(ConstantList<T> listToCompare, IEqualityComparer<T> comparer = null) =>
        ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);

    /// <summary>
    /// This overload uses LINQ's SequenceEqual, and a null comparer there means the default
    /// equality comparer.
    /// </summary>
    public bool SequenceEqual(IEnumerable<T> listToCompare, IEqualityComparer<T> comparer = null) => _list.SequenceEqual(listToCompare, comparer);

    /// <returns> Source object <see cref="IReadOnlyList{T}"/>.</returns>
    public IReadOnlyList<T> AsReadOnly() => _list;

    /// <returns> Source object <see cref="IEnumerable{T}"/>.</returns>
    public IEnumerable<T> AsEnumerable() => _list;

    /// <returns> A enumerator that iterates through read-only list.</returns>
    public Enumerator GetEnumerator() => new(_list);

    /// <summary>
    /// An index-based enumerator over any IReadOnlyList; it starts at -1 so the first MoveNext
    /// moves to 0.
    /// </summary>
    public struct Enumerator : IStrongEnumerator<T>
    {
        private readonly IReadOnlyList<T> _list;
        private int _index;

        internal Enumerator(IReadOnlyList<T> list)
        {
            Guard.ThrowIf.Argument.IsNull(list);

            _list = list;
            _index = -1;
        }

        /// <summary>
        /// Current is valid only after MoveNext has returned true; before that, or after the end,
        /// the index is -1 or Count and the indexer will reject it.
        /// </summary>
        public T Current => _list[_index];

        public bool MoveNext()
        {
            var nextIndex = _index + 1;

            if (nextIndex >= _list.Count)
            {
                // Pinning _index at Count after the end keeps repeated MoveNext calls returning
                // false and stops _index from growing further.
                _index = _list.Count;

                return false;
            }

            _index = nextIndex;

            return true;
        }
    }

    /// <summary>
    /// Create an array from elements of read-only list.
    /// </summary>
    /// <returns> An array of elements from read-only list. </returns>
    public T[] ToArray()
    {
        return _list.ToArray();
    }

    /// <summary>
    /// Creates a <see cref="ConstantDictionary{TKey,TValue}"/> from the read-only list.
    /// </summary>
    public ConstantDictionary<TKey, T> ToConstantDictionary<TKey>(Func<T, TKey> keySelector)
    {
        // The identity selector makes every list element its own value, keyed by keySelector.
        return ToConstantDictionary(keySelector, value => value);
    }

    /// <summary>
    /// Creates a <see cref="ConstantDictionary{TKey, TValue}"/> from the read-only list.
    /// </summary>
    public ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        
        // The builder is sized to Count, so there are no regrowths while elements are added.
        var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(_list.Count);

        foreach (var current in _list)
        {
            // Keys come from keySelector in list order; what happens when two elements produce the
            // same key depends on the builder's Add.
            builder.Add(keySelector(current), valueSelector(current));
        }

        // The builder is turned into the constant dictionary, so this builder should not be reused
        // after this call.
        return builder.MoveToConstant();
    }
}
