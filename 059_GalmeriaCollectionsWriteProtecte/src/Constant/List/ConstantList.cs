/*
 * Wraps a List<T> in a readonly struct that exposes only reading, querying and copying operations,
 * so code holding one cannot change its contents through it. Instances come from the shared Empty
 * value or from Builder.MoveToConstant, which passes the builder's list to the private constructor
 * and then disables the builder. Queries such as First, Single and Any read the stored list
 * directly, some through ListHelper, while the To* methods build new collections. A default value
 * has no list, so IsValid should be checked before use.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Collections.WriteProtected.Constant.List;

[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly struct ConstantList<T> : IEquatable<ConstantList<T>>
{
    /// <summary>
    /// Returned by every ConstantList.Create&lt;T&gt;() call for a given T; because equality
    /// compares list references, all of these empties are equal to each other.
    /// </summary>
    public static readonly ConstantList<T> Empty = new(new List<T>());

    /// <summary>
    /// Never reassigned after construction; null only in a default value. Equality and hashing use
    /// this reference, not the elements.
    /// </summary>
    private readonly List<T> _list;
    /// <summary>
    /// Used by ToHashSet&lt;TElement&gt;: a set whose capacity, divided by its count with integer
    /// division, is more than this value gets trimmed.
    /// </summary>
    private const int ShrinkThreshold = 3;

    /// <summary>
    /// Private, so outside code gets instances only through Empty or a builder; the given list is
    /// stored as is, not copied.
    /// </summary>
    private ConstantList(List<T> list)
    {
        _list = list;
    }

    /// <summary>
    /// On a default value _list is null, so this and every other member that reads it throws
    /// NullReferenceException; IsValid, IsEmpty and IsValidAndNotEmpty use null-safe checks
    /// instead.
    /// </summary>
    public int Count => _list.Count;

    /// <summary>
    /// Range checking comes from List&lt;T&gt;: an index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public T this[int index] => _list[index];

    /// <summary>
    /// Determines if this list is initialized.
    /// </summary>
    public bool IsValid => _list != null;

    /// <summary>
    /// Determines if this list is initialized AND empty.
    /// </summary>
    public bool IsEmpty => _list is {Count: 0};

    /// <summary>
    /// Determines if this list is initialized AND NOT empty.
    /// </summary>
    public bool IsValidAndNotEmpty => _list is {Count: > 0};

    /// <summary>
    /// The guard rejects a default value before the stored list is passed to ReadOnlyList's
    /// constructor.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(ConstantList<T> list)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(list.IsValid, nameof(list));

        return new ReadOnlyList<T>(list._list);
    }

    /// <summary>
    /// Reached through the non-generic ConstantList.CreateBuilder; capacity only presizes the
    /// builder's list.
    /// </summary>
    internal static Builder CreateBuilder(int capacity = 0)
    {
        return new Builder(capacity);
    }

    internal static Builder CreateBuilder(IEnumerable<T> list)
    {
        return new Builder(list);
    }

    /// <summary>
    /// Only wraps a List&lt;T&gt; enumerator and the selector in struct types; no element is read
    /// here. Where follows the same pattern with a predicate.
    /// </summary>
    public StructEnumerable<TResult, SelectEnumerator<T, TResult, List<T>.Enumerator>> Select<TResult>(Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

        return new StructEnumerable<TResult, SelectEnumerator<T, TResult, List<T>.Enumerator>>(new SelectEnumerator<T, TResult, List<T>.Enumerator>(_list.GetEnumerator(), selector));
    }

    public StructEnumerable<T, WhereEnumerator<T, List<T>.Enumerator>> Where(Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        return new StructEnumerable<T, WhereEnumerator<T, List<T>.Enumerator>>(new WhereEnumerator<T, List<T>.Enumerator>(_list.GetEnumerator(), predicate));
    }

    /// <summary>
    /// An empty list is routed to ThrowNoElementsException before any index is read.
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
    /// The search is done by ListHelper.TryGetFirst; on a false result an empty list and a list
    /// with no match take the same ThrowNoMatchException path.
    /// </summary>
    public T First(Predicate<T> predicate)
    {
        if (!ListHelper.TryGetFirst(_list, predicate, out var result))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return result;
    }

    public T FirstOrDefault()
    {
        if (_list.Count == 0)
        {
            return default;
        }

        return _list[0];
    }

    public T FirstOrDefault(Predicate<T> predicate)
    {
        return !ListHelper.TryGetFirst(_list, predicate, out var result) ? default : result;
    }

    public T Last()
    {
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        // ^1 indexes from the end, i.e. _list[_list.Count - 1]; for [a, b, c] this returns c.
        return _list[^1];
    }

    public T Last(Predicate<T> predicate)
    {
        if (!ListHelper.TryGetLast(_list, predicate, out var result))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return result;
    }

    public T LastOrDefault()
    {
        if (_list.Count == 0)
        {
            return default;
        }

        return _list[^1];
    }

    public T LastOrDefault(Predicate<T> predicate)
    {
        return !ListHelper.TryGetLast(_list, predicate, out var result) ? default : result;
    }

    public bool All(Predicate<T> predicate)
    {
        return ListHelper.All(_list, predicate);
    }

    public bool Contains(T item)
    {
        return _list.Contains(item);
    }

    /// <summary>
    /// Count picks the outcome: 0 goes to ThrowNoElementsException, 2 or more to
    /// ThrowMoreThanOneElementException, and only exactly 1 reaches the return.
    /// </summary>
    public T Single()
    {
        if (_list.Count != 1)
        {
            if (_list.Count == 0)
            {
                ThrowHelper.ThrowNoElementsException();
            }
            else
            {
                ThrowHelper.ThrowMoreThanOneElementException();
            }
        }

        return _list[0];
    }

    /// <summary>
    /// Unlike Single, an empty list yields default(T), but two or more elements still go to
    /// ThrowMoreThanOneElementException.
    /// </summary>
    public T SingleOrDefault()
    {
        if (_list.Count != 1)
        {
            if (_list.Count == 0)
            {
                return default;
            }
            else
            {
                ThrowHelper.ThrowMoreThanOneElementException();
            }
        }

        return _list[0];
    }

    public T Single(Predicate<T> predicate)
    {
        // Checked before the search, so an empty list reports no elements while a non-empty list
        // without a match reports no match.
        if (_list.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        if (!ListHelper.TryGetSingle(_list, predicate, out var result))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return result;
    }

    public T SingleOrDefault(Predicate<T> predicate)
    {
        // The Boolean from TryGetSingle is ignored; whatever it writes to result is returned.
        ListHelper.TryGetSingle(_list, predicate, out var result);
        return result;
    }

    public bool Any()
    {
        return _list.Count > 0;
    }

    public bool Any(Predicate<T> predicate)
    {
        // A match makes TryGetFirst return true; the found element is discarded.
        return ListHelper.TryGetFirst(_list, predicate, out _);
    }

    /// <summary>
    /// Returns <see langword="true"/> if elements count are identical AND they are placed in the same positions; otherwise, <see langword="false"/>.
    /// </summary>
    /// <param name="listToCompare">A sequence to compare to the current list.</param>
    /// <param name="comparer">
    /// An equality comparer to compare the elements to current list and the sequence.
    /// <para> If this parameter is <see langword="null"/>, the default equality comparer, <c>EqualityComparer{TSource}.Default</c>, is used.</para>
    /// </param>
    /// <exception cref="Exception">
    /// <br><see cref="ArgumentNullException"/> if <paramref name="listToCompare"/> is not initialized.</br>
    /// <br>Exceptions <see cref="IEnumerable{T}.Count()"/> and <see cref="EqualityComparer{T}.Default"/> property.</br>
    /// </exception>
    public bool SequenceEqual(ReadOnlyList<T> listToCompare, IEqualityComparer<T> comparer = default)
    {
        // Both struct-argument overloads reduce the argument to its IReadOnlyList view and let
        // ListHelper compare position by position; the guard runs first, so a default argument
        // throws before any comparison.
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));

        return ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);
    }

    /// <summary>
    /// Returns <see langword="true"/> if elements count are identical AND they are placed in the same positions; otherwise, <see langword="false"/>.
    /// </summary>
    /// <param name="listToCompare">A sequence to compare to the current list.</param>
    /// <param name="comparer">
    /// An equality comparer to compare the elements to current list and the sequence.
    /// <para> If this parameter is <see langword="null"/>, the default equality comparer, <c>EqualityComparer{TSource}.Default</c>, is used.</para>
    /// </param>
    /// <exception cref="Exception">
    /// <br><see cref="ArgumentNullException"/> if <paramref name="listToCompare"/> is not initialized.</br>
    /// <br>Exceptions <see cref="IEnumerable{T}.Count()"/> and <see cref="EqualityComparer{T}.Default"/> property.</br>
    /// </exception>
    public bool SequenceEqual(ConstantList<T> listToCompare, IEqualityComparer<T> comparer = default)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));

        return ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);
    }

    /// <summary>
    /// Returns <see langword="true"/> if elements count are identical AND they are placed in the same positions; otherwise, <see langword="false"/>.
    /// </summary>
    /// <param name="sequenceToCompare">A sequence to compare to the current list.</param>
    /// <param name="comparer">
    /// An equality comparer to compare the elements to current list and the sequence.
    /// <para> If this parameter is <see langword="null"/>, the default equality comparer, <c>EqualityComparer{TSource}.Default</c>, is used.</para>
    /// </param>
    /// <exception cref="Exception">
    /// <br><see cref="ArgumentNullException"/> if <paramref name="sequenceToCompare"/> is <see langword="null"/>.</br>
    /// <br>Exceptions <see cref="IEnumerable{T}.Count()"/> and <see cref="EqualityComparer{T}.Default"/> property.</br>
    /// </exception>
    public bool SequenceEqual(IEnumerable<T> sequenceToCompare, IEqualityComparer<T> comparer = null)
    {
        // No guard here; the handling of a null sequenceToCompare or comparer is left to the
        // SequenceEqual extension this call binds to.
        return _list.SequenceEqual(sequenceToCompare, comparer);
    }

    public IReadOnlyList<T> AsReadOnly()
    {
        // Returns the stored List<T> itself typed as IReadOnlyList<T>; no copy is made.
        // AsEnumerable does the same.
        return _list;
    }

    public IEnumerable<T> AsEnumerable()
    {
        return _list;
    }

    /// <summary>
    /// ConstantList does not implement IEnumerable&lt;T&gt;; foreach binds to this method by
    /// pattern and gets the struct Enumerator.
    /// </summary>
    public Enumerator GetEnumerator()
    {
        return new Enumerator(_list.GetEnumerator());
    }

    public override bool Equals(object obj)
    {
        // Equal only when both wrap the same List<T> instance; two separate lists with identical
        // elements compare unequal. SequenceEqual compares elements.
        return obj is ConstantList<T> list && ReferenceEquals(_list, list._list);
    }

    public override int GetHashCode()
    {
        // List<T> does not override GetHashCode, so this is the reference-based hash, matching the
        // reference equality above.
        return _list.GetHashCode();
    }

    public bool Equals(ConstantList<T> other)
    {
        return ReferenceEquals(_list, other._list);
    }

    public T[] ToArray()
    {
        return _list.ToArray();
    }

    public TElement[] ToArray<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        // Sized to Count up front and filled by index, so the selector is called once per element
        // in list order.
        var array = new TElement[_list.Count];

        for (var i = 0; i < _list.Count; i++)
        {
            array[i] = elementSelector(_list[i]);
        }

        return array;
    }

    public List<T> ToList()
    {
        return _list.ToList();
    }

    public List<TElement> ToList<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        var list = new List<TElement>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            list.Add(elementSelector(_list[i]));
        }

        return list;
    }

    public HashSet<T> ToHashSet()
    {
        // Elements equal under the default comparer collapse into one entry.
        return new HashSet<T>(_list);
    }

    public HashSet<TElement> ToHashSet<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        // Presized to Count because the set can hold at most that many distinct values; if the
        // selector produces duplicates, the set is left oversized.
        var hashSet = new HashSet<TElement>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            hashSet.Add(elementSelector(_list[i]));
        }

        // EnsureCapacity(0) reports the current capacity without growing it. For example, 100
        // elements mapped to 10 distinct values give a capacity of at least 100, and 100 / 10 = 10
        // > 3, so the set is trimmed; a capacity of 35 with 10 entries gives 3 and is kept. Count
        // > 0 avoids dividing by zero.
        if (hashSet.Count > 0 && hashSet.EnsureCapacity(0) / hashSet.Count > ShrinkThreshold)
        {
            hashSet.TrimExcess();
        }

        return hashSet;
    }

    public Dictionary<TKey, T> ToDictionary<TKey>(Func<T, TKey> keySelector)
    {
        // The element itself becomes the value.
        return ToDictionary(keySelector, value => value);
    }

    public Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
        Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

        var dictionary = new Dictionary<TKey, TValue>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            var value = _list[i];
            // Dictionary.Add throws ArgumentException when two elements give the same key and
            // ArgumentNullException for a null key, so either stops the conversion part way.
            dictionary.Add(keySelector(value), valueSelector(value));
        }

        return dictionary;
    }

    /// <summary>
    /// Mutable struct that owns a List&lt;T&gt; until MoveToConstant hands it over; after that
    /// _list is null and every member throws through ThrowIfAlreadyMoved. The moved state is held
    /// in this struct value, so the check only sees a move made on the same variable.
    /// </summary>
    public struct Builder
    {
        private List<T> _list;

        internal Builder(int capacity)
        {
            _list = new List<T>(capacity);
        }

        /// <summary>
        /// new List&lt;T&gt;(list) copies the items, so later changes to the source do not reach
        /// the builder.
        /// </summary>
        internal Builder(IEnumerable<T> list)
        {
            Guard.ThrowIf.Argument.IsNull(list, nameof(list));

            _list = new List<T>(list);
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
            // The null check comes before the moved check, so a null argument on a moved builder
            // reports the argument.
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));

            ThrowIfAlreadyMoved();

            _list.AddRange(items);
        }

        public void Sort(IComparer<T> comparer)
        {
            ThrowIfAlreadyMoved();

            // A null comparer makes List<T>.Sort use Comparer<T>.Default; the sort is not stable,
            // so equal elements may change order.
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
        /// Hands over the same List&lt;T&gt; without copying, then clears the field so this builder
        /// can no longer change the list and a second call throws.
        /// </summary>
        public ConstantList<T> MoveToConstant()
        {
            ThrowIfAlreadyMoved();

            var resultList = _list;
            _list = null;

            return new ConstantList<T>(resultList);
        }

        /// <summary>
        /// Internal so extensions in this assembly, such as AddRangeReadOnly, can run the same
        /// check; MemberNotNull tells nullable analysis that _list is non-null once this returns.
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

    /// <summary>
    /// Struct wrapper around List&lt;T&gt;.Enumerator, returned by ConstantList.GetEnumerator.
    /// </summary>
    public struct Enumerator : IEnumerator<T>
    {
        /// <summary>
        /// Not readonly: MoveNext changes the wrapped struct, and a readonly field would make each
        /// call act on a copy that never advances.
        /// </summary>
        private List<T>.Enumerator _enumerator;

        internal Enumerator(List<T>.Enumerator enumerator)
        {
            _enumerator = enumerator;
        }

        object System.Collections.IEnumerator.Current => Current;

        public T Current => _enumerator.Current;

        public void Reset()
        {
            // The field is passed by reference so the helper resets this stored enumerator;
            // because List<T>.Enumerator is a struct, resetting a copy would leave this one
            // unchanged.
            EnumeratorHelper.Reset(ref _enumerator);
        }

        public bool MoveNext()
        {
            return _enumerator.MoveNext();
        }

        public void Dispose()
        {
            _enumerator.Dispose();
        }
    }
}
