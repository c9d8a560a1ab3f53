using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Galmeria.Collections.Helpers;
using Galmeria.Collections.Interfaces;

namespace Galmeria.Collections.ReadOnly.Set;

/// <summary>
/// Read-only set.
/// This is high-performance collection that can hold many elements.
/// </summary>
/// <typeparam name="T">Type of element in the collection.</typeparam>
public readonly ref struct ReadOnlySet<T>
{
    /// <summary>
    /// Holds either a HashSet or an ImmutableHashSet; _setType records which one so the enumerator
    /// can cast back to the concrete type and use its struct enumerator.
    /// </summary>
    private readonly IReadOnlySet<T> _set;
    /// <summary>
    /// Must always agree with the runtime type of _set, because Enumerator casts on this value and
    /// a mismatch would throw InvalidCastException.
    /// </summary>
    private readonly SetType _setType;

    public ReadOnlySet(HashSet<T> hashSet)
    {
        Guard.ThrowIf.Argument.IsNull(hashSet);

        _set     = hashSet;
        _setType = SetType.HashSet;
    }

    public ReadOnlySet(ImmutableHashSet<T> immutableHashSet)
    {
        Guard.ThrowIf.Argument.IsNull(immutableHashSet);

        _set     = immutableHashSet;
        _setType = SetType.ImmutableSet;
    }

    /// <summary>
    /// Number of elements in the set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Count => _set.Count;

    /// <summary>
    /// Returns true if this read-only set is valid, increase performance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsValid => _set != null;

    /// <summary>
    /// Returns true if the set is empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEmpty => _set.Count == 0;

    /// <summary>
    /// Returns true if this read-only set is invalid or empty, increase performance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInvalidOrEmpty => _set == null || _set.Count == 0;

    /// <summary>
    /// Convert type <see cref="HashSet{T}"/> to <see cref="ReadOnlySet{T}"/>.
    /// </summary>
    public static implicit operator ReadOnlySet<T>(HashSet<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set);

        return new ReadOnlySet<T>(set);
    }

    public static implicit operator ReadOnlySet<T>(ImmutableHashSet<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set);

        return new ReadOnlySet<T>(set);
    }

    /// <summary>
    /// Return source object <see cref="IReadOnlySet{T}"/>.
    /// </summary>
    /// <returns>Source object <see cref="IReadOnlySet{T}"/>.</returns>
    public IReadOnlySet<T> AsReadOnly() => _set;

    /// <returns>True if the set contains the specified element, otherwise false.</returns>
    public bool Contains(T item) => _set.Contains(item);

    /// <returns>True if the set is a proper subset of other, otherwise false.</returns>
    public bool IsProperSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsProperSubsetOf(other);
    }

    /// <returns>True if the set is a proper superset of other, otherwise false.</returns>
    public bool IsProperSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsProperSupersetOf(other);
    }

    /// <returns>True if the set is a subset of other, otherwise false.</returns>
    public bool IsSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsSubsetOf(other);
    }

    /// <returns>True if the set is a superset of other, otherwise false.</returns>
    public bool IsSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsSupersetOf(other);
    }

    /// <returns>True if the set overlaps other, otherwise false.</returns>
    public bool Overlaps(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.Overlaps(other);
    }

    /// <returns>True if the set is equal to other, otherwise false.</returns>
    public bool SetEquals(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.SetEquals(other);
    }

    /// <summary>
    /// Try to get first element of read-only set.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public T First()
    {
        // GetEnumerator returns the struct Enumerator, so the scan goes through no interface
        // enumerator.
        if (!StrongEnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), out T? firstElement))
            ThrowHelper.ThrowNoElementsException();

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only set.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    public T FirstOrDefault()
    {
        // The Try result is ignored: on an empty set firstElement comes back as the out value
        // TryGetFirst leaves, which the summary describes as default.
        StrongEnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), out T? firstElement);

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only set that match predicate.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public T First(Func<T, bool> predicate)
    {
        if (!StrongEnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), predicate, out T? firstElement))
            ThrowHelper.ThrowNoMatchException();

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only set that match predicate.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    public T FirstOrDefault(Func<T, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), predicate, out T? firstElement);

        return firstElement;
    }

    /// <returns>True if all element matches predicate, otherwise false.</returns>
    public bool All(Func<T, bool> predicate) => StrongEnumeratorHelper.All<T, Enumerator>(GetEnumerator(), predicate);

    /// <returns> True if at least one element in collection exists, otherwise false.</returns>
    public bool Any()
    {
        // Count is read directly, so checking for elements costs no enumeration.
        return _set.Count > 0;
    }

    /// <summary>
    /// Check if at least one element matches predicate.
    /// </summary>
    /// <returns>True if at least one element matches predicate, otherwise false.</returns>
    public bool Any(Func<T, bool> predicate) => StrongEnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), predicate, out _);

    /// <summary>
    /// Try to get first element of read-only set.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public T Single()
    {
        // Count is checked first so that zero or several elements throw before any enumerator is
        // created; only a set of exactly one reaches the MoveNext below.
        if (_set.Count <= 1)
        {
            if (_set.Count == 0)
                ThrowHelper.ThrowNoElementsException();
        }
        else
            ThrowHelper.ThrowMoreThanOneElementException();

        Enumerator enumerator = GetEnumerator();

        // The MoveNext result is not checked because the count check above leaves exactly one
        // element here.
        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// Try to get first element of read-only set.
    /// </summary>
    /// <returns> Default value if sequence is empty. </returns>
    /// <exception cref="InvalidOperationException"> if sequence contains more than one element.</exception>
    public T SingleOrDefault()
    {
        // Same count gate as Single, except that zero elements return default instead of throwing.
        if (_set.Count <= 1)
        {
            if (_set.Count == 0)
                return default;
        }
        else
            ThrowHelper.ThrowMoreThanOneElementException();

        Enumerator enumerator = GetEnumerator();

        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// Try to get first element of read-only set that match predicate.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty, haven't matches or contains more then one element that match predicate.</exception>
    public T Single(Func<T, bool> predicate)
    {
        // An empty set throws the no-elements exception here, so the no-match exception below only
        // ever reports a non-empty set.
        if (_set.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (!StrongEnumeratorHelper.TryGetSingle<T, Enumerator>(GetEnumerator(), predicate, out var singleElement))
            ThrowHelper.ThrowNoMatchException();

        return singleElement;
    }

    /// <summary>
    /// Try to get first element of read-only set that match predicate.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    /// <exception cref="InvalidOperationException"> if sequence contains more than one element that match predicate.</exception>
    public T SingleOrDefault(Func<T, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetSingle<T, Enumerator>(GetEnumerator(), predicate, out var singleElement);

        return singleElement;
    }

    /// <summary>
    /// Return source object <see cref="IEnumerable{T}"/>.
    /// </summary>
    /// <returns>Source object <see cref="IEnumerable{T}"/>.</returns>
    public IEnumerable<T> AsEnumerable() => _set;

    /// <summary>
    /// Create an array from elements of read-only set.
    /// </summary>
    /// <returns> An array of elements from read-only set. </returns>
    public T[] ToArray()
    {
        return _set.ToArray();
    }

    /// <summary>
    /// The enumerator is a struct built from the stored set type, so foreach over this wrapper goes
    /// through no interface enumerator.
    /// </summary>
    public Enumerator GetEnumerator() => new(_set, _setType);

    /// <summary>
    /// Wraps the concrete struct enumerator of HashSet or ImmutableHashSet; only the field matching
    /// _setType is ever used, and the other stays default.
    /// </summary>
    public struct Enumerator : IStrongEnumerator<T>
    {
        private readonly SetType _setType;
        private HashSet<T>.Enumerator _setEnumerator;
        private ImmutableHashSet<T>.Enumerator _immutableSetEnumerator;

        internal Enumerator(IReadOnlySet<T> set, SetType setType)
        {
            // Every field of a struct must be assigned before the constructor returns, so both
            // enumerators start as default before the switch picks one.
            _setEnumerator = default;
            _immutableSetEnumerator = default;
            
            Guard.ThrowIf.Argument.IsNull(set);

            _setType = setType;

            switch (setType)
            {
                case SetType.HashSet:
                    // This cast is valid only because _setType was set by the HashSet constructor;
                    // the ImmutableSet branch relies on the same rule.
                    _setEnumerator = ((HashSet<T>)set).GetEnumerator();
                    break;
                case SetType.ImmutableSet:
                    _immutableSetEnumerator = ((ImmutableHashSet<T>)set).GetEnumerator();
                    break;
                default:
                    // This is reached only when a SetType value outside the two declared members
                    // is passed.
                    throw new ArgumentOutOfRangeException(nameof(setType), setType, null);
            }
        }

        public T Current
        {
            get
            {
                return _setType switch
                {
                    SetType.HashSet => _setEnumerator.Current,
                    SetType.ImmutableSet => _immutableSetEnumerator.Current,
                    _ => throw new ArgumentOutOfRangeException(nameof(_setType), _setType, null)
                };
            }
        }

        public bool MoveNext()
        {
            return _setType switch
            {
                SetType.HashSet => _setEnumerator.MoveNext(),
                SetType.ImmutableSet => _immutableSetEnumerator.MoveNext(),
                _ => throw new ArgumentOutOfRangeException(nameof(_setType), _setType, null)
            };
        }
    }

    /// <summary>
    /// Used only to choose the concrete enumerator; it is declared internal, so outside code cannot
    /// pass another value.
    /// </summary>
    internal enum SetType
    {
        HashSet,
        ImmutableSet
    }
}
