using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.Extensions;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;

namespace Galmeria.Collections.WriteProtected.ReadOnly.Set;

#pragma warning disable 674

/// <summary>
/// ReadOnlySet is ref struct so it cannot be boxed.<br />
/// Do not allow modifying the underlying data, but reference type items can be modified.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly ref struct ReadOnlySet<T>
{
    /// <summary>
    /// Underlying <see langword="set" /> is <see langword="null" />, if struct is used without initialization.
    /// </summary>
    private readonly IReadOnlySet<T> _set;

    /// <summary>
    /// ReadOnlySet is ref struct so it cannot be boxed. Do not allow modifying the underlying <paramref name="hashSet" />.
    /// </summary>
    /// <param name="hashSet">Wrapped set - it should not be modified in the future, because it will break the contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="hashSet" /> is <see langword="null" />.</exception>
    public ReadOnlySet(HashSet<T> hashSet)
    {
        // Both constructors store the caller's instance without copying, so a HashSet must not be
        // changed afterwards or this view changes with it.
        Guard.ThrowIf.Argument.IsNull(hashSet);

        _set = hashSet;
    }

    /// <summary>
    /// ReadOnlySet is ref struct so it cannot be boxed. Do not allow modifying the underlying <paramref name="immutableHashSet" />.
    /// </summary>
    /// <param name="immutableHashSet">Wrapped set.</param>
    /// <exception cref="ArgumentNullException"><paramref name="immutableHashSet" /> is <see langword="null" />.</exception>
    public ReadOnlySet(ImmutableHashSet<T> immutableHashSet)
    {
        Guard.ThrowIf.Argument.IsNull(immutableHashSet);

        _set = immutableHashSet;
    }

    /// <summary>
    /// Performs implicit conversion from <see cref="HashSet{T}" /> to <see cref="ReadOnlySet{T}" />.
    /// </summary>
    /// <param name="set">Wrapped set - it should not be modified in the future, because it will break the contract.</param>
    /// <returns>The result of the conversion.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="set" /> is <see langword="null" />.</exception>
    public static implicit operator ReadOnlySet<T>(HashSet<T> set)
    {
        // The guard repeats the constructor's check so the exception names this operator's
        // parameter.
        Guard.ThrowIf.Argument.IsNull(set);

        return new ReadOnlySet<T>(set);
    }

    /// <summary>
    /// Performs implicit conversion from <see cref="ImmutableHashSet{T}" /> to <see cref="ReadOnlySet{T}" />.
    /// </summary>
    /// <param name="set">Wrapped set.</param>
    /// <returns>The result of the conversion.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="set" /> is <see langword="null" />.</exception>
    public static implicit operator ReadOnlySet<T>(ImmutableHashSet<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set);

        return new ReadOnlySet<T>(set);
    }

    /// <summary>
    /// Number of items in the set.
    /// </summary>
    public int Count => _set.Count;

    /// <summary>
    /// Struct was initialized with valid underlying set (it is not empty).
    /// </summary>
    /// <returns><see langword="true" />, if internal <see cref="IReadOnlySet{T}" /> reference is assigned (not <see langword="null" />); otherwise <see langword="false" />.</returns>
    /// <remarks>
    /// If it is not valid, then call to the other methods on this ad-hoc enumerable will throw an <see cref="NullReferenceException" />.
    /// So this method should be with "conditional" attribute to be omitted in RELEASE build (call it to check if valid).
    /// </remarks>
    public bool IsValid => _set is not null;

    /// <summary>
    /// Underlying set has no items (<see cref="Count" /> == 0).
    /// </summary>
    /// <returns><see langword="true" />, if the underlying set has no items; otherwise <see langword="false" />.</returns>
    /// <remarks>
    /// If it is not valid, then call to the other methods on this ad-hoc enumerable will throw an <see cref="NullReferenceException" />.
    /// So this method should be with "conditional" attribute to be omitted in RELEASE build (call it to check if valid).
    /// </remarks>
    public bool IsEmpty => _set.Count == 0;

    /// <summary>
    /// Struct was initialized with valid not empty underlying set.
    /// This means it is not <see langword="null" /> and the <see cref="Count" /> has at least one item.
    /// </summary>
    /// <remarks>
    /// If it is not valid, then call to the other methods on this ad-hoc enumerable will throw an <see cref="NullReferenceException" />.
    /// So this method should be with "conditional" attribute to be omitted in RELEASE build (call it to check if valid).
    /// </remarks>
    public bool IsValidAndNotEmpty => _set?.Count > 0;

    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public StructEnumerable<TResult, SelectEnumerator<T, TResult, ReadOnlySetEnumerator<T>>>
        Select<TResult>(Func<T, TResult> selector)
    {
        // Validation happens before the enumerator is built so a null selector fails here rather
        // than on first iteration.
        Guard.ThrowIf.Argument.IsNull(selector);

        // The enumerator is captured now, so later iteration reads the wrapped set as it is at
        // that moment; changing a wrapped HashSet in between breaks the wrapper's contract.
        ReadOnlySetEnumerator<T> enumerator = GetEnumerator();
        var structEnumerator = new SelectEnumerator<T, TResult, ReadOnlySetEnumerator<T>>(enumerator, selector);
        var structEnumerable = new StructEnumerable<TResult,
            SelectEnumerator<T, TResult, ReadOnlySetEnumerator<T>>>(structEnumerator);

        return structEnumerable;
    }

    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public StructEnumerable<T, WhereEnumerator<T, ReadOnlySetEnumerator<T>>>
        Where(Predicate<T> predicate)
    {
        // Validation happens before the enumerator is built so a null predicate fails here rather
        // than on first iteration.
        Guard.ThrowIf.Argument.IsNull(predicate);

        ReadOnlySetEnumerator<T> enumerator = GetEnumerator();
        var structEnumerator = new WhereEnumerator<T, ReadOnlySetEnumerator<T>>(enumerator, predicate);
        var structEnumerable = new StructEnumerable<T, WhereEnumerator<T, ReadOnlySetEnumerator<T>>>(structEnumerator);

        return structEnumerable;
    }

    /// <summary>Returns read-only wrapper for current collection.</summary>
    /// <returns>An object that is a read-only wrapper for the current collection.</returns>
    /// <remarks>
    /// If you cannot use <see cref="ReadOnlySet{T}" /> because you are not in the context of Ref struct, check out <see cref="AsReadOnly" /> in <see cref="ConstantSet{T}" />.<br />
    /// THROWS <see cref="NullReferenceException" /> - If struct <see cref="IsValid" /> is <see langword="false" />.
    /// </remarks>
    public IReadOnlySet<T> AsReadOnly() => _set;

    /// <see cref="ISet{T}.Contains">ISet{T}.Contains</see>
    public bool Contains(T item) => _set.Contains(item);

    /// <see cref="ISet{T}.IsProperSubsetOf">ISet{T}.IsProperSubsetOf</see>
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool IsProperSubsetOf(IEnumerable<T> other)
    {
        // Every set comparison guards only the argument; an uninitialized struct still fails with
        // NullReferenceException when _set is dereferenced.
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsProperSubsetOf(other);
    }

    /// <see cref="ISet{T}.IsProperSupersetOf">ISet{T}.IsProperSupersetOf</see>
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool IsProperSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsProperSupersetOf(other);
    }

    /// <see cref="ISet{T}.IsSubsetOf">ISet{T}.IsSubsetOf</see>
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool IsSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsSubsetOf(other);
    }

    /// <see cref="ISet{T}.IsSupersetOf">ISet{T}.IsSupersetOf</see>
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool IsSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsSupersetOf(other);
    }

    /// <see cref="ISet{T}.Overlaps">ISet{T}.Overlaps</see>
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool Overlaps(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.Overlaps(other);
    }

    /// <see cref="ISet{T}.SetEquals">ISet{T}.SetEquals</see>
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool SetEquals(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.SetEquals(other);
    }

    /// <see cref="Enumerable.First{TSource}(IEnumerable{TSource})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />.</remarks>
    public T First()
    {
        // The set has no index, so the first item is whatever the set's enumeration order yields
        // first; on HashSet this order is not insertion order and can change after the set is
        // modified.
        bool wasFirstFound = EnumeratorHelper.TryGetFirst(GetEnumerator(), out T? first);

        if (wasFirstFound == false)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        return first;
    }

    /// <see cref="Enumerable.FirstOrDefault{TSource}(IEnumerable{TSource})" />
    public T? FirstOrDefault()
    {
        // The return value is ignored because the out value is default when the set is empty.
        EnumeratorHelper.TryGetFirst(GetEnumerator(), out T? first); // set to "default" if failed

        return first;
    }

    /// <see cref="Enumerable.First{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />.</remarks>
    public T First(Predicate<T> predicate)
    {
        bool wasFirstFound = EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out T? first);

        if (wasFirstFound == false)
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return first;
    }

    /// <see cref="Enumerable.FirstOrDefault{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" /></remarks>
    public T? FirstOrDefault(Predicate<T> predicate)
    {
        EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out T? first); // set to "default" if failed

        return first;
    }

    /// <see cref="Enumerable.All{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool All(Predicate<T> predicate) => EnumeratorHelper.All(GetEnumerator(), predicate);

    /// <see cref="Enumerable.Any{TSource}(IEnumerable{TSource})" />
    public bool Any() => _set.Count > 0;

    /// <see cref="Enumerable.Any{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public bool Any(Predicate<T> predicate) => EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);

    /// <see cref="Enumerable.Single{TSource}(IEnumerable{TSource})" />
    /// <remarks>THROWS: <see cref="InvalidOperationException" />.</remarks>
    public T Single()
    {
        // Count is read once up front so Single never walks the set to detect duplicates; a set
        // cannot hold the same item twice, so Count alone decides.
        switch (_set.Count)
        {
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();

                break;

            // The negative range is unreachable for a real collection; it only makes the switch
            // cover every int.
            case <= 0:
                ThrowHelper.ThrowNoElementsException();

                break;
        }

        using ReadOnlySetEnumerator<T> enumerator = GetEnumerator();
        // Count is exactly one here, so this single MoveNext always lands on the only item and its
        // result need not be checked.
        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <see cref="Enumerable.SingleOrDefault{TSource}(IEnumerable{TSource})" />
    public T? SingleOrDefault()
    {
        switch (_set.Count)
        {
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();

                break;

            case <= 0:
                return default;
        }

        using ReadOnlySetEnumerator<T> enumerator = GetEnumerator();
        // Count is exactly one here, so this single MoveNext always lands on the only item and its
        // result need not be checked.
        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <see cref="Enumerable.Single{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />; <see cref="InvalidOperationException" />.</remarks>
    public T Single(Predicate<T> predicate)
    {
        // An empty set reports "no elements" rather than "no match", matching LINQ's distinction
        // between the two failures.
        if (_set.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        // TryGetSingle is expected to report more than one match itself; this method only turns a
        // false result into the "no match" exception.
        bool wasFound = EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out T? single);

        if (wasFound == false)
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return single;
    }

    /// <see cref="Enumerable.SingleOrDefault{TSource}(IEnumerable{TSource}, Func{TSource, bool})" />
    /// <remarks>THROWS: <see cref="ArgumentNullException" />; <see cref="InvalidOperationException" />.</remarks>
    public T? SingleOrDefault(Predicate<T> predicate)
    {
        // Returns default both when nothing matches and when the set is empty; a default T cannot
        // be told apart from a real matching item that equals default.
        EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out T? single); // set to "default" if failed

        return single;
    }

    /// <see cref="Enumerable.AsEnumerable{TSource}(IEnumerable{TSource})" />
    public IEnumerable<T> AsEnumerable() => _set;

    /// <see cref="Enumerable.ToArray{TSource}(IEnumerable{TSource})" />
    public T[] ToArray() => _set.ToArray();

    /// <summary>
    /// GetEnumerator for set does not boil on dynamic dispatch, so here I use ref struct
    /// (compare mainly to ReadOnlyList).
    /// </summary>
    public ReadOnlySetEnumerator<T> GetEnumerator() => new(_set);
}
