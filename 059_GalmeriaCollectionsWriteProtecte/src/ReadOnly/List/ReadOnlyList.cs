using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.Extensions;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;

namespace Galmeria.Collections.WriteProtected.ReadOnly.List;

#pragma warning disable 674

/// <summary>
/// ReadOnlyList is ref struct so it cannot be boxed.<br />
/// Do not allow modifying the underlying data, but reference type items can be modified.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly ref struct ReadOnlyList<T>
{
    /// <summary>
    /// Underlying <see cref="IReadOnlyList{T}" /> is <see langword="null" />, if struct is used without initialization.
    /// </summary>
    private readonly IReadOnlyList<T> _list;

    /// <summary>
    /// ReadOnlyList is ref struct so it cannot be boxed. Do not allow modifying the underlying <paramref name="list" />.
    /// </summary>
    /// <param name="list">Wrapped list - it should not be modified in the future, because it will break the contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="list" /> is <see langword="null" />.</exception>
    public ReadOnlyList(IReadOnlyList<T> list)
    {
        // The list is stored without copying, so a mutable list must not be changed afterwards or
        // this view changes with it.
        Guard.ThrowIf.Argument.IsNull(list);

        _list = list;
    }

    /// <summary>
    /// Struct was initialized with valid underlying list (it is not empty).
    /// </summary>
    /// <returns><see langword="true" />, if internal <see cref="IReadOnlyList{T}" /> reference is assigned (not <see langword="null" />); otherwise <see langword="false" />.</returns>
    /// <remarks>
    /// If it is not valid, then call to the other methods on this ad-hoc enumerable will throw an <see cref="NullReferenceException" />.
    /// So this method should be with "conditional" attribute to be omitted in RELEASE build (call it to check if valid).
    /// </remarks>
    public bool IsValid => _list is not null;

    /// <summary>
    /// IsValid and <see cref="Count" /> == 0.
    /// </summary>
    /// <returns><see langword="true" />, if the underlying list has no items; otherwise <see langword="false" />.</returns>
    /// <remarks>
    /// If it is not valid, then call to the other methods on this ad-hoc enumerable will throw an <see cref="NullReferenceException" />.
    /// So this method should be with "conditional" attribute to be omitted in RELEASE build (call it to check if valid).
    /// </remarks>
    public bool IsEmpty => _list.Count == 0;

    /// <summary>
    /// Struct was initialized with valid not empty underlying list.
    /// This means it is not <see langword="null" /> and the <see cref="Count" /> has at least one item.
    /// </summary>
    /// <returns><see langword="true" />, if internal <see cref="IReadOnlyList{T}" /> reference is assigned (not <see langword="null" />) and has at least one item; otherwise <see langword="false" />.</returns>
    /// <remarks>
    /// If it is not valid, then call to the other methods on this ad-hoc enumerable will throw an <see cref="NullReferenceException" />.
    /// So this method should be with "conditional" attribute to be omitted in RELEASE build (call it to check if valid).
    /// </remarks>
    public bool IsValidAndNotEmpty => _list?.Count > 0;

    /// <summary>
    /// Performs implicit conversion from <see cref="List{T}" /> to <see cref="ReadOnlyList{T}" />.
    /// </summary>
    /// <param name="list">Wrapped list.</param>
    /// <returns>The result of the conversion.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="list" /> is <see langword="null" />.</exception>
    public static implicit operator ReadOnlyList<T>(List<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Performs implicit conversion from <see cref="Array" /> to <see cref="ReadOnlyList{T}" />.
    /// </summary>
    /// <param name="list">Wrapped list.</param>
    /// <returns>The result of the conversion.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="list" /> is <see langword="null" />.</exception>
    public static implicit operator ReadOnlyList<T>(T[] list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Performs implicit conversion from <see cref="ImmutableList{T}" /> to <see cref="ReadOnlyList{T}" />.
    /// </summary>
    /// <param name="list">Wrapped list.</param>
    /// <returns>The result of the conversion.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="list" /> is <see langword="null" />.</exception>
    public static implicit operator ReadOnlyList<T>(ImmutableList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Performs implicit conversion from <see cref="ImmutableArray{T}" /> to <see cref="ReadOnlyList{T}" />.
    /// </summary>
    /// <param name="list">Wrapped list.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator ReadOnlyList<T>(ImmutableArray<T> list) => new(list);

    /// <summary>Gets the element at the specified index.</summary>
    /// <returns>The element at the specified index.</returns>
    /// <remarks>THROWS: <see cref="ArgumentOutOfRangeException" />.</remarks>
    public T this[int index] => _list[index];

    /// <summary>
    /// Count.
    /// </summary>
    public int Count => _list.Count;

    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public StructEnumerable<TResult, SelectEnumerator<T, TResult, ReadOnlyListEnumerator<T>>>
        Select<TResult>(Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);

        ReadOnlyListEnumerator<T> enumerator = GetEnumerator();
        var structEnumerator = new SelectEnumerator<T, TResult, ReadOnlyListEnumerator<T>>(enumerator, selector);
        var structEnumerable = new StructEnumerable<TResult,
            SelectEnumerator<T, TResult, ReadOnlyListEnumerator<T>>>(structEnumerator);

        return structEnumerable;
    }

    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public StructEnumerable<T, WhereEnumerator<T, ReadOnlyListEnumerator<T>>>
        Where(Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        ReadOnlyListEnumerator<T> enumerator = GetEnumerator();
        var structEnumerator = new WhereEnumerator<T, ReadOnlyListEnumerator<T>>(enumerator, predicate);
        var structEnumerable = new StructEnumerable<T, WhereEnumerator<T, ReadOnlyListEnumerator<T>>>(structEnumerator);

        return structEnumerable;
    }

    /// <see cref="Enumerable.First{TSource}(IEnumerable{TSource})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />.</remarks>
    public T First()
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        // Index 0 is read directly because IReadOnlyList gives constant-time access, unlike the
        // set which must enumerate.
        return _list[0];
    }

    /// <see cref="Enumerable.First{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />; <see cref="ArgumentNullException" />.</remarks>
    public T First(Predicate<T> predicate)
    {
        bool wasFirstFound = ListHelper.TryGetFirst(_list, predicate, out T? first);

        if (wasFirstFound == false)
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return first;
    }

    /// <see cref="Enumerable.FirstOrDefault{TSource}(IEnumerable{TSource})" />
    public T? FirstOrDefault() => _list.Count == 0 ? default : _list[0];

    /// <see cref="Enumerable.FirstOrDefault{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public T? FirstOrDefault(Predicate<T> predicate)
    {
        ListHelper.TryGetFirst(_list, predicate, out T? first); // set to "default" if failed

        return first;
    }

    /// <see cref="Enumerable.Last{TSource}(IEnumerable{TSource})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />.</remarks>
    public T Last()
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        // Count - 1 is the last index; with Count 5 this reads index 4. The empty check above
        // keeps it from reading index -1.
        return _list[_list.Count - 1];
    }

    /// <see cref="Enumerable.Last{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />; <see cref="ArgumentNullException" />.</remarks>
    public T Last(Predicate<T> predicate)
    {
        // TryGetLast scans for the last match, so with items 1, 2, 3 and predicate "odd" it
        // returns 3.
        bool wasLastFound = ListHelper.TryGetLast(_list, predicate, out T? last);

        if (wasLastFound == false)
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return last;
    }

    /// <see cref="Enumerable.LastOrDefault{TSource}(IEnumerable{TSource})" />
    public T? LastOrDefault() => _list.Count == 0 ? default : _list[_list.Count - 1];

    /// <see cref="Enumerable.LastOrDefault{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public T? LastOrDefault(Predicate<T> predicate)
    {
        // Returns default both when nothing matches and when the list is empty; a default T cannot
        // be told apart from a matching default item.
        ListHelper.TryGetLast(_list, predicate, out T? last); // set to "default" if failed

        return last;
    }

    /// <see cref="Enumerable.All{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool All(Predicate<T> predicate) => ListHelper.All(_list, predicate);

    /// <see cref="Enumerable.Contains{TSource}(IEnumerable{TSource}, TSource)" />
    public bool Contains(T item) => _list.Contains(item);

    /// <see cref="Enumerable.Single{TSource}(IEnumerable{TSource})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />.</remarks>
    public T Single()
    {
        switch (_list.Count)
        {
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();

                break;

            case <= 0:
                ThrowHelper.ThrowNoElementsException();

                break;
        }

        // Reached only when Count is exactly one, so index 0 is the sole item.
        return _list[0];
    }

    /// <see cref="Enumerable.SingleOrDefault{TSource}(IEnumerable{TSource})" />
    public T? SingleOrDefault()
    {
        switch (_list.Count)
        {
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();

                break;

            case <= 0:
                return default;
        }

        // Reached only when Count is exactly one, so index 0 is the sole item.
        return _list[0];
    }

    /// <see cref="Enumerable.Single{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />; <see cref="InvalidOperationException" />.</remarks>
    public T Single(Predicate<T> predicate)
    {
        // An empty list reports "no elements" rather than "no match", matching LINQ's distinction
        // between the two failures.
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        bool wasFound = ListHelper.TryGetSingle(_list, predicate, out T? single);

        if (wasFound == false)
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return single;
    }

    /// <see cref="Enumerable.SingleOrDefault{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public T? SingleOrDefault(Predicate<T> predicate)
    {
        // Returns default when there is no match; whether several matches throw depends on
        // TryGetSingle.
        ListHelper.TryGetSingle(_list, predicate, out T? single); // set to "default" if failed

        return single;
    }

    /// <see cref="Enumerable.Any{TSource}(IEnumerable{TSource})" />
    public bool Any() => _list.Count > 0;

    /// <see cref="Enumerable.Any{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool Any(Predicate<T> predicate) => ListHelper.TryGetFirst(_list, predicate, out _);

    /// <see cref="Enumerable.SequenceEqual{TSource}(IEnumerable{TSource}, IEnumerable{TSource}, IEqualityComparer&lt;TSource&gt;?)" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool SequenceEqual(ReadOnlyList<T> listToCompare, IEqualityComparer<T>? comparer = null)
    {
        // A default ReadOnlyList holds a null list, so it is rejected here with an argument error
        // instead of failing inside the helper.
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));

        // A null comparer is passed through for the helper to choose its own equality.
        return ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);
    }

    /// <see cref="Enumerable.SequenceEqual{TSource}(IEnumerable{TSource}, IEnumerable{TSource}, IEqualityComparer&lt;TSource&gt;?)" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool SequenceEqual(IEnumerable<T> sequenceToCompare, IEqualityComparer<T>? comparer = null) =>
        _list.SequenceEqual(sequenceToCompare, comparer);

    /// <summary>
    /// Returns read-only wrapper for the current <see cref="ReadOnlyList{T}" />.
    /// </summary>
    /// <returns>An object that is a read-only wrapper for the current collection.</returns>
    /// <remarks>
    /// If you cannot use <see cref="ReadOnlyList{T}" /> because you are not in the context of Ref struct, check out <see cref="AsReadOnly" /> in <see cref="ConstantList{T}" />.<br />
    /// THROWS <see cref="NullReferenceException" /> - If struct <see cref="IsValid" /> is <see langword="false" />.
    /// </remarks>
    public IReadOnlyList<T> AsReadOnly() => _list;

    /// <see cref="Enumerable.AsEnumerable{TSource}(IEnumerable{TSource})" />
    public IEnumerable<T> AsEnumerable() => _list;

    /// <summary>
    /// GetEnumerator for list does not boil on dynamic dispatch, so here I use ref struct
    /// (compare mainly to ReadOnlySet).
    /// </summary>
    public ReadOnlyListEnumerator<T> GetEnumerator() => new(_list);

    /// <see cref="Enumerable.ToArray{TSource}(IEnumerable{TSource})" />
    public T[] ToArray() => _list.ToArray();
}
