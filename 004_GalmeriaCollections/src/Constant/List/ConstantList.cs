/*
 * Wraps a List<T> in a read-only struct whose contents are fixed once a Builder hands its list
 * over through MoveToConstant; the Builder then drops its own reference, so further builder calls
 * on it fail. Queries such as First, Single and Any read the wrapped list directly or through the
 * TryGetFirst and TryGetSingle helpers. The To* methods copy the elements into new collections,
 * running an optional selector on each element in index order. Equality is the identity of the
 * wrapped list, not its contents. A default-valued struct has no list at all, which IsValid and
 * IsInvalidOrEmpty report.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.Constant.Dictionary;
using Galmeria.Collections.Constant.Set;
using Galmeria.Collections.Helpers;
using Galmeria.Collections.Interfaces;
using Galmeria.Collections.ReadOnly.Dictionary;
using Galmeria.Collections.ReadOnly.List;
using Galmeria.Extensions;

namespace Galmeria.Collections.Constant.List;

public readonly struct ConstantList<T> : IEquatable<ConstantList<T>>
{
    /// <summary>
    /// Assigned only in the private constructor, so it is null for default(ConstantList&lt;T&gt;);
    /// most members dereference it without a null check.
    /// </summary>
    private readonly List<T> _list;
    
    private ConstantList(List<T> list)
    {
        _list = list;
    }

    /// <summary>
    /// One shared empty list per T; because Equals compares list identity, Empty equals only copies
    /// of itself, not empty lists produced by a Builder.
    /// </summary>
    public static readonly ConstantList<T> Empty = new(new List<T>());

    public int Count => _list.Count;

    public T this[int index] => _list[index];

    /// <summary>
    /// False for default(ConstantList&lt;T&gt;), whose _list was never assigned.
    /// </summary>
    public bool IsValid => _list is not null;

    public bool IsEmpty => _list.Count == 0;

    public bool IsInvalidOrEmpty => _list is null || _list.Count == 0;

    /// <summary>
    /// Passes the same list object to ReadOnlyList&lt;T&gt;'s constructor; no elements are copied
    /// here.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(ConstantList<T> list)
        => new(list._list);

    /// <summary>
    /// Capacity 0 gives a List&lt;T&gt; with no preallocated storage that grows on the first Add.
    /// </summary>
    internal static Builder CreateBuilder(int capacity = 0)
        => new(capacity);

    /// <summary>
    /// An empty list goes to ThrowHelper.ThrowNoElementsException before the indexer is reached, so
    /// the caller gets a no-elements error instead of an index error.
    /// </summary>
    public T First()
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        return _list[0];
    }

    /// <summary>
    /// When TryGetFirst finds no matching element, the no-match helper is called; an empty list
    /// therefore reports no match here, unlike Single(predicate).
    /// </summary>
    public T First(Func<T, bool> predicate)
    {
        if (!_list.TryGetFirst(predicate, out T value))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return value;
    }

    /// <summary>
    /// Returns default(T) for an empty list, for example 0 for int or null for a reference type,
    /// instead of throwing.
    /// </summary>
    public T FirstOrDefault()
    {
        if (_list.Count == 0)
        {
            return default!;
        }

        return _list[0];
    }

    public T FirstOrDefault(Func<T, bool> predicate)
    {
        if (!_list.TryGetFirst(predicate, out T value))
        {
            return default!;
        }

        return value;
    }

    public T Last()
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        return _list[^1];
    }

    public T LastOrDefault()
    {
        if (_list.Count == 0)
        {
            return default!;
        }

        return _list[^1];
    }

    public bool All(Func<T, bool> predicate)
        => _list.All(predicate);

    /// <summary>
    /// Linear scan that uses the default equality comparer for T.
    /// </summary>
    public bool Contains(T item)
        => _list.Contains(item);

    /// <summary>
    /// Emptiness is checked before the count above one, so a count of 0 reports no elements and a
    /// count of 2 or more reports more than one; only a count of exactly 1 reaches the return.
    /// </summary>
    public T Single()
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        if (_list.Count > 1)
        {
            ThrowHelper.ThrowMoreThanOneElementException();
        }

        return _list[0];
    }

    /// <summary>
    /// Only the empty case returns a default; two or more elements still go to the more-than-one
    /// helper.
    /// </summary>
    public T SingleOrDefault()
    {
        if (_list.Count == 0)
        {
            return default!;
        }

        if (_list.Count > 1)
        {
            ThrowHelper.ThrowMoreThanOneElementException();
        }

        return _list[0];
    }

    /// <summary>
    /// The empty check runs first, so an empty list reports no elements rather than no match;
    /// otherwise the result of TryGetSingle decides.
    /// </summary>
    public T Single(Func<T, bool> predicate)
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        if (!_list.TryGetSingle(predicate, out T value))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return value;
    }

    /// <summary>
    /// Returns whatever TryGetSingle leaves in value and ignores its success flag.
    /// </summary>
    public T SingleOrDefault(Func<T, bool> predicate)
    {
        _ = _list.TryGetSingle(predicate, out T value);

        return value;
    }

    public bool Any()
        => _list.Count > 0;

    /// <summary>
    /// Stops at the first match that TryGetFirst finds; the matched element itself is discarded.
    /// </summary>
    public bool Any(Func<T, bool> predicate)
        => _list.TryGetFirst(predicate, out _);

    /// <summary>
    /// The other list is compared through its AsReadOnly view; with a null comparer,
    /// Enumerable.SequenceEqual uses the default equality comparer.
    /// </summary>
    public bool SequenceEqual(ReadOnlyList<T> listToCompare, IEqualityComparer<T>? comparer = null)
        => _list.SequenceEqual(listToCompare.AsReadOnly(), comparer);

    public bool SequenceEqual(ConstantList<T> listToCompare, IEqualityComparer<T>? comparer = null)
        => _list.SequenceEqual(listToCompare.AsReadOnly(), comparer);

    public bool SequenceEqual(IEnumerable<T> listToCompare, IEqualityComparer<T>? comparer = null)
        => _list.SequenceEqual(listToCompare, comparer);

    /// <summary>
    /// Returns the wrapped list itself, typed as IReadOnlyList&lt;T&gt;; no copy is made.
    /// </summary>
    public IReadOnlyList<T> AsReadOnly() 
        => _list;

    public IEnumerable<T> AsEnumerable() 
        => _list;

    /// <summary>
    /// Returns a struct enumerator, so foreach binds to this pattern method and does not box an
    /// interface enumerator.
    /// </summary>
    public Enumerator GetEnumerator() 
        => new(_list.GetEnumerator());

    /// <summary>
    /// Two ConstantLists are equal only when they wrap the same List&lt;T&gt; instance, because
    /// List&lt;T&gt; does not overload ==; equal contents in different lists compare unequal.
    /// </summary>
    public override bool Equals(object? obj)
        => obj is ConstantList<T> constantList && _list == constantList._list;

    /// <summary>
    /// Uses the list's identity-based hash, which matches the reference equality in Equals.
    /// </summary>
    public override int GetHashCode() 
        => _list.GetHashCode();

    public bool Equals(ConstantList<T> other) 
        => _list == other._list;

    public T[] ToArray() 
        => _list.ToArray();

    /// <summary>
    /// Allocates the array at the exact count and fills it by index, so the selector runs once per
    /// element, in list order.
    /// </summary>
    public TElement[] ToArray<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var resultArray = new TElement[_list.Count];

        for (var i = 0; i < _list.Count; i++)
        {
            resultArray[i] = elementSelector(_list[i]);
        }

        return resultArray;
    }
    
    public List<T> ToList() 
        => _list.ToList();

    /// <summary>
    /// Presized to Count, so the list does not regrow while it is filled.
    /// </summary>
    public List<TElement> ToList<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var resultList = new List<TElement>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            resultList.Add(elementSelector(_list[i]));
        }

        return resultList;
    }

    /// <summary>
    /// Duplicates in the list collapse to one entry; for example, [1, 1, 2] gives a set of 2
    /// elements.
    /// </summary>
    public HashSet<T> ToHashSet() 
        => new(_list);

    /// <summary>
    /// Distinct elements that map to equal values also collapse, so the result can hold fewer
    /// entries than Count.
    /// </summary>
    public HashSet<TElement> ToHashSet<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var resultSet = new HashSet<TElement>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            resultSet.Add(elementSelector(_list[i]));
        }

        return resultSet;
    }

    public Dictionary<TKey, T> ToDictionary<TKey>(Func<T, TKey> keySelector)
        => ToDictionary(keySelector, value => value);

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key and ArgumentNullException on a
    /// null key, so every keySelector result must be distinct and non-null.
    /// </summary>
    public Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        var resultDictionary = new Dictionary<TKey, TValue>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            var item = _list[i];

            resultDictionary.Add(keySelector(item), valueSelector(item));
        }

        return resultDictionary;
    }

    /// <summary>
    /// Fills a fresh local builder and finishes with MoveToConstant, so the result wraps a new list
    /// that no existing ConstantList shares.
    /// </summary>
    public ConstantList<TElement> ToConstantList<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var constListBuilder = ConstantList.CreateBuilder<TElement>();

        for (var i = 0; i < _list.Count; i++)
        {
            constListBuilder.Add(elementSelector(_list[i]));
        }

        return constListBuilder.MoveToConstant();
    }

    public struct Enumerator : IStrongEnumerator<T>
    {
        /// <summary>
        /// Not readonly because MoveNext mutates the wrapped List&lt;T&gt;.Enumerator; with a
        /// readonly field, each call would run on a defensive copy that never advances.
        /// </summary>
        private List<T>.Enumerator _enumerator;

        internal Enumerator(List<T>.Enumerator enumerator)
        {
            _enumerator = enumerator;
        }

        public T Current => _enumerator.Current;

        public bool MoveNext() 
            => _enumerator.MoveNext();
    }

    /// <summary>
    /// Mutable struct that holds the list under construction until MoveToConstant takes it; copies
    /// of a Builder share that one list, so an extension method that receives a copy still adds to
    /// the caller's list.
    /// </summary>
    public struct Builder
    {
        private List<T> _list;

        internal Builder(int capacity)
        {
            _list = new(capacity);
        }

        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _list.Count;
            }
        }

        public T this[int index]
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _list[index];
            }
            set
            {
                ThrowIfAlreadyMoved();

                _list[index] = value;
            }
        }

        public void Add(T item)
        {
            ThrowIfAlreadyMoved();

            _list.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);

            ThrowIfAlreadyMoved();

            _list.AddRange(items);
        }

        public void AddRange(ConstantList<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);

            ThrowIfAlreadyMoved();

            _list.AddRange(items);
        }

        /// <summary>
        /// With a null comparer, List.Sort uses Comparer&lt;T&gt;.Default; the sort is not stable,
        /// so equal elements may change relative order.
        /// </summary>
        public void Sort(IComparer<T> comparer)
        {
            ThrowIfAlreadyMoved();

            _list.Sort(comparer);
        }

        public void Clear()
        {
            ThrowIfAlreadyMoved();

            _list.Clear();
        }

        public bool Contains(T item)
        {
            ThrowIfAlreadyMoved();

            return _list.Contains(item);
        }

        /// <summary>
        /// Removes only the first equal element and returns false if none is found.
        /// </summary>
        public bool Remove(T item)
        {
            ThrowIfAlreadyMoved();

            return _list.Remove(item);
        }

        public int IndexOf(T item)
        {
            ThrowIfAlreadyMoved();

            return _list.IndexOf(item);
        }

        /// <summary>
        /// The index may equal Count, which appends the item at the end.
        /// </summary>
        public void Insert(int index, T item)
        {
            ThrowIfAlreadyMoved();

            _list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            ThrowIfAlreadyMoved();

            _list.RemoveAt(index);
        }

        /// <summary>
        /// Hands the list to the new ConstantList and nulls the field, so any later call on this
        /// same builder variable fails in ThrowIfAlreadyMoved, including a second MoveToConstant.
        /// </summary>
        public ConstantList<T> MoveToConstant()
        {
            ThrowIfAlreadyMoved();

            List<T> list = _list;

            _list = null!;

            return new(list);
        }

        /// <summary>
        /// MemberNotNull tells nullable analysis that _list is non-null once this returns; the
        /// method is internal so the extension classes can run the same check.
        /// </summary>
        [MemberNotNull(nameof(_list))]
        internal void ThrowIfAlreadyMoved()
        {
            if (_list is null)
            {
                ThrowExceptionHelper.ResultAlreadyBuilt();
            }
        }
    }
}
