/*
 * Wraps a HashSet<T> in a read-only struct that a Builder fills and then hands over with
 * MoveToConstant; the Builder nulls its own field, so later builder calls fail. Lookups and set
 * comparisons run argument guards and then delegate to the HashSet. First, Single, All and Any run
 * over the struct Enumerator through StrongEnumeratorHelper, so element order is whatever HashSet
 * enumeration gives. Equality is the identity of the wrapped set. The extension classes move items
 * between constant sets, constant lists, constant dictionaries, read-only collections and ordinary
 * collections, mostly through builders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Collections.Helpers;
using Galmeria.Collections.Interfaces;
using Galmeria.Collections.ReadOnly.Set;
using Galmeria.Extensions;

namespace Galmeria.Collections.Constant.Set;

public readonly struct ConstantSet<T> : IEquatable<ConstantSet<T>>
{
    /// <summary>
    /// One shared empty set per T; because equality is by reference, it equals only itself, not
    /// other empty sets.
    /// </summary>
    public static readonly ConstantSet<T> Empty = new(new HashSet<T>());

    /// <summary>
    /// Null only in default(ConstantSet&lt;T&gt;), which IsValid and IsInvalidOrEmpty detect.
    /// </summary>
    private readonly HashSet<T> _set;

    private ConstantSet(HashSet<T> set)
    {
        _set = set;
    }

    public bool IsValid => _set != null;

    public bool IsEmpty => _set.Count == 0;
    public bool IsInvalidOrEmpty => _set == null || _set.Count == 0;

    public int Count => _set.Count;

    /// <summary>
    /// Hands the same HashSet to ReadOnlySet&lt;T&gt;'s constructor without copying it.
    /// </summary>
    public static implicit operator ReadOnlySet<T>(ConstantSet<T> set) =>
        new(set._set);

    internal static Builder CreateBuilder() => new();

    internal static Builder CreateBuilder(int capacity) => new(capacity);

    /// <summary>
    /// Returns the wrapped set itself, typed as IReadOnlySet&lt;T&gt;.
    /// </summary>
    public IReadOnlySet<T> AsReadOnly() => _set;

    public IEnumerable<T> AsEnumerable() => _set;

    public Enumerator GetEnumerator() => new(_set.GetEnumerator());

    /// <summary>
    /// A null item goes to the argument guard before the lookup, the same way Builder.Add guards
    /// its item.
    /// </summary>
    public bool Contains(T item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return _set.Contains(item);
    }

    /// <summary>
    /// The wrapped set's comparer decides membership; for example, {1, 2} is a proper subset of [1,
    /// 2, 3] but not of [2, 1].
    /// </summary>
    public bool IsProperSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsProperSubsetOf(other);
    }

    public bool IsProperSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsProperSupersetOf(other);
    }

    public bool IsSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsSubsetOf(other);
    }

    public bool IsSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.IsSupersetOf(other);
    }

    public bool Overlaps(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.Overlaps(other);
    }

    /// <summary>
    /// Ignores order and duplicates in other; for example, {1, 2} set-equals [2, 1, 1].
    /// </summary>
    public bool SetEquals(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return _set.SetEquals(other);
    }

    /// <summary>
    /// Returns the first element in HashSet enumeration order, which in general is not insertion
    /// order; an empty set goes to the no-elements helper.
    /// </summary>
    public T First()
    {
        if (!StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), out T? result))
        {
            ThrowHelper.ThrowNoElementsException();
        }

        return result;
    }

    /// <summary>
    /// Ignores TryGetFirst's success flag and returns whatever it left in result.
    /// </summary>
    public T FirstOrDefault()
    {
        StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), out T? result);
        return result;
    }

    public T First(Func<T, bool> predicate)
    {
        if (!StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out T? result))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return result;
    }

    public T FirstOrDefault(Func<T, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out T? result);
        return result;
    }

    public bool All(Func<T, bool> predicate)
    {
        return StrongEnumeratorHelper.All(GetEnumerator(), predicate);
    }

    /// <summary>
    /// The count switch sends 0 to the no-elements helper and 2 or more to the more-than-one
    /// helper; with exactly one element, a single MoveNext lands on it, so its result is not
    /// checked.
    /// </summary>
    public T Single()
    {
        switch (_set.Count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        var enumerator = GetEnumerator();

        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// Behaves like Single, except that an empty set returns default(T), for example null for a
    /// reference type.
    /// </summary>
    public T SingleOrDefault()
    {
        switch (_set.Count)
        {
            case 0:
                return default!;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        var enumerator = GetEnumerator();

        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// The empty check comes first, so an empty set reports no elements rather than no match.
    /// </summary>
    public T Single(Func<T, bool> predicate)
    {
        if (_set.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        if (!StrongEnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out T? result))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return result;
    }

    /// <summary>
    /// Returns the out value from TryGetSingle regardless of its success flag.
    /// </summary>
    public T SingleOrDefault(Func<T, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out T? result);
        return result;
    }

    public bool Any() => _set.Count > 0;

    public bool Any(Func<T, bool> predicate)
    {
        return StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);
    }

    /// <summary>
    /// Two ConstantSets are equal only when they wrap the same HashSet instance; equal contents in
    /// separate sets compare unequal.
    /// </summary>
    public bool Equals(ConstantSet<T> other) => ReferenceEquals(_set, other._set);

    public override bool Equals(object? obj)
        => obj is ConstantSet<T> set && ReferenceEquals(set._set, _set);

    /// <summary>
    /// HashSet&lt;T&gt; keeps object's identity-based hash, which is consistent with the reference
    /// equality above.
    /// </summary>
    public override int GetHashCode() => _set.GetHashCode();

    public T[] ToArray() => _set.ToArray();

    /// <summary>
    /// Uses LINQ Select, so the selector runs once per element, in enumeration order.
    /// </summary>
    public TElement[] ToArray<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        return _set.Select(elementSelector).ToArray();
    }

    public List<T> ToList() => _set.ToList();

    public List<TElement> ToList<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        return _set.Select(elementSelector).ToList();
    }

    public HashSet<T> ToHashSet() => new(_set);

    /// <summary>
    /// Distinct elements with equal selector results collapse; for example, {1, 2, 3} with x =&gt;
    /// x % 2 gives {1, 0}.
    /// </summary>
    public HashSet<TElement> ToHashSet<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        return new HashSet<TElement>(_set.Select(elementSelector));
    }

    public Dictionary<TKey, T> ToDictionary<TKey>(Func<T, TKey> keySelector) =>
        ToDictionary(keySelector, value => value);

    /// <summary>
    /// Enumerable.ToDictionary throws ArgumentException when two elements produce the same key.
    /// </summary>
    public Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(
        Func<T, TKey> keySelector,
        Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        return _set.ToDictionary(keySelector, valueSelector);
    }

    /// <summary>
    /// Mapped values go through the new builder's Add, so a null selector result reaches its guard
    /// and repeated results collapse.
    /// </summary>
    public ConstantSet<TElement> ToConstantSet<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var builder = ConstantSet.CreateBuilder<TElement>();

        foreach (var item in _set)
        {
            builder.Add(elementSelector(item));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Mutable struct that owns the HashSet under construction; copies share that set, and
    /// default(Builder) has a null set, so it behaves as if it were already moved.
    /// </summary>
    public struct Builder
    {
        private HashSet<T>? _set;

        /// <summary>
        /// Presizes the set so that adding up to capacity items needs no resize.
        /// </summary>
        internal Builder(int capacity)
        {
            _set = new HashSet<T>(capacity);
        }

        /// <summary>
        /// Starts with an empty set; without this constructor, new Builder() would leave _set null.
        /// </summary>
        public Builder() => _set = new();

        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _set.Count;
            }
        }

        /// <summary>
        /// HashSet.Add returns false for a duplicate and that result is discarded, so adding an
        /// existing item has no effect.
        /// </summary>
        public void Add(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            ThrowIfAlreadyMoved();

            _set.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();

            ((ICollection<T>)_set).AddRange(items);
        }

        public void AddRange(ConstantSet<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();

            _set.AddRange(items);
        }

        /// <summary>
        /// ImmutableHashSet items take the same ICollection&lt;T&gt; path as the IEnumerable
        /// overload.
        /// </summary>
        public void AddRange(System.Collections.Immutable.ImmutableHashSet<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();

            ((ICollection<T>)_set).AddRange(items);
        }

        /// <summary>
        /// Removes every element that also appears in other; for example, {1, 2, 3} except [2, 4]
        /// leaves {1, 3}.
        /// </summary>
        public void ExceptWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            _set.ExceptWith(other);
        }

        /// <summary>
        /// Keeps only the elements that also appear in other; for example, {1, 2, 3} with [2, 4]
        /// leaves {2}.
        /// </summary>
        public void IntersectWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            _set.IntersectWith(other);
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            return _set.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            return _set.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            return _set.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            return _set.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            return _set.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            return _set.SetEquals(other);
        }

        /// <summary>
        /// Keeps the elements found in exactly one of the two; for example, {1, 2} with [2, 3]
        /// gives {1, 3}.
        /// </summary>
        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();

            _set.SymmetricExceptWith(other);
        }

        /// <summary>
        /// Here the moved check runs before the null guard, so a moved builder reports that first
        /// even when other is null.
        /// </summary>
        public void UnionWith(IEnumerable<T> other)
        {
            ThrowIfAlreadyMoved();

            Guard.ThrowIf.Argument.IsNull(other);

            _set.UnionWith(other);
        }

        public void Clear()
        {
            ThrowIfAlreadyMoved();
            _set.Clear();
        }

        public bool Contains(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            ThrowIfAlreadyMoved();

            return _set.Contains(item);
        }

        /// <summary>
        /// Returns false when the item is absent; a null item reaches the guard first.
        /// </summary>
        public bool Remove(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            ThrowIfAlreadyMoved();

            return _set.Remove(item);
        }

        /// <summary>
        /// Transfers the set and clears the field, so every later call on this builder variable
        /// fails, including a second MoveToConstant.
        /// </summary>
        public ConstantSet<T> MoveToConstant()
        {
            ThrowIfAlreadyMoved();

            HashSet<T> set = _set;
            _set = null;
            return new ConstantSet<T>(set);
        }

        /// <summary>
        /// MemberNotNull lets nullable analysis treat _set as non-null after the check; the method
        /// is internal so the builder extension classes can call it.
        /// </summary>
        [MemberNotNull(nameof(_set))]
        internal void ThrowIfAlreadyMoved()
        {
            if (_set == null)
            {
                ThrowExceptionHelper.ResultAlreadyBuilt();
            }
        }
    }

    public struct Enumerator : IStrongEnumerator<T>
    {
        /// <summary>
        /// Not readonly because MoveNext mutates the wrapped HashSet enumerator; with a readonly
        /// field, each call would run on a defensive copy that never advances.
        /// </summary>
        private HashSet<T>.Enumerator _enumerator;

        internal Enumerator(HashSet<T>.Enumerator enumerator)
        {
            _enumerator = enumerator;
        }

        public T Current => _enumerator.Current;

        public bool MoveNext() => _enumerator.MoveNext();
    }
}

/// <summary>
///     Helper methods for work with constant sets
/// </summary>
public static class ConstantSetBuilderExtensions
{
    /// <summary>
    /// Adds the list items by index through Add, so repeated items collapse and null items reach
    /// Add's guard; the builder copy shares the caller's set.
    /// </summary>
    public static void AddRange<T>(
        this ConstantSet<T>.Builder setBuilder,
        Constant.List.ConstantList<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        setBuilder.ThrowIfAlreadyMoved();

        for (int i = 0; i < items.Count; i++)
        {
            setBuilder.Add(items[i]);
        }
    }

    /// <summary>
    /// Each KeyValuePair from the dictionary becomes one set element through Add.
    /// </summary>
    public static void AddRange<TKey, TValue>(
        this ConstantSet<KeyValuePair<TKey, TValue>>.Builder setBuilder,
        Constant.Dictionary.ConstantDictionary<TKey, TValue> items)
    {
        Guard.ThrowIf.Argument.IsNull(setBuilder);
        Guard.ThrowIf.Argument.IsNull(items);

        setBuilder.ThrowIfAlreadyMoved();

        foreach (KeyValuePair<TKey, TValue> item in items)
        {
            setBuilder.Add(item);
        }
    }

    /// <summary>
    /// Checks the moved state before reading any item, then adds the list's AsReadOnly view through
    /// AddRange.
    /// </summary>
    public static void AddRangeReadOnly<T>(
        this ConstantSet<T>.Builder setBuilder,
        ReadOnly.List.ReadOnlyList<T> items)
    {
        setBuilder.ThrowIfAlreadyMoved();
        setBuilder.AddRange(items.AsReadOnly());
    }

    public static void AddRangeReadOnly<T>(
        this ConstantSet<T>.Builder setBuilder,
        ReadOnlySet<T> items)
    {
        setBuilder.ThrowIfAlreadyMoved();
        setBuilder.AddRange(items.AsEnumerable());
    }

    public static void AddRangeReadOnly<TKey, TValue>(
        this ConstantSet<KeyValuePair<TKey, TValue>>.Builder setBuilder,
        ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue> items)
    {
        setBuilder.ThrowIfAlreadyMoved();
        setBuilder.AddRange(items.AsReadOnly());
    }
}

public static class ConstantSetExtensions
{
    public static ConstantSet<T> ToConstantSet<T>(this IEnumerable<T> items) =>
        items.ToConstantSet(item => item);

    /// <summary>
    /// Presizes from a count known without enumerating; the set can end up smaller when items
    /// repeat, for example [1, 1, 2] presizes 3 but holds 2.
    /// </summary>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(
        this IEnumerable<TSource> items,
        Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var builder =
            items.TryGetNonEnumeratedCount(out var count)
                ? ConstantSet.CreateBuilder<TElement>(count)
                : ConstantSet.CreateBuilder<TElement>();

        // IReadOnlyList sources are read by index instead of being enumerated.
        if (items is IReadOnlyList<TSource> list)
        {
            for (var i = 0; i < list.Count; i++)
            {
                builder.Add(elementSelector(list[i]));
            }
        }
        else
        {
            foreach (var item in items)
            {
                builder.Add(elementSelector(item));
            }
        }

        return builder.MoveToConstant();
    }

    public static Constant.List.ConstantList<T> ToConstantList<T>(
        this ConstantSet<T> items) =>
        ToConstantList(items, (e => e));

    /// <summary>
    /// The list builder starts at capacity 0 and grows; list order follows the set's enumeration
    /// order.
    /// </summary>
    public static Constant.List.ConstantList<TElement> ToConstantList<T, TElement>(
        this ConstantSet<T> items,
        Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var builder = Constant.List.ConstantList.CreateBuilder<TElement>(0);

        foreach (T item in items)
        {
            builder.Add(elementSelector(item));
        }

        return builder.MoveToConstant();
    }

    public static Constant.Dictionary.ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(
        this ConstantSet<T> items,
        Func<T, TKey> keySelector) =>
        ToConstantDictionary(items, keySelector, value => value);

    /// <summary>
    /// Presized to the set's Count; each element contributes one key and one value through the
    /// dictionary builder's Add.
    /// </summary>
    public static Constant.Dictionary.ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(
        this ConstantSet<T> items,
        Func<T, TKey> keySelector,
        Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        var builder = Constant.Dictionary.ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count);
        foreach (T item in items)
        {
            builder.Add(keySelector(item), valueSelector(item));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Adds every set element through the collection's own Add, so the target decides what happens
    /// to duplicates; a List target receives the set's enumeration order.
    /// </summary>
    public static void AddRange<T>(
        this ICollection<T> collection,
        ConstantSet<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(items);

        foreach (var item in items)
        {
            collection.Add(item);
        }
    }
}
