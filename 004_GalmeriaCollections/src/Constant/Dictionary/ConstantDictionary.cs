/*
 * Wraps a Dictionary in a read-only struct that is filled once through its nested Builder and then
 * frozen. The builder's MoveToConstant hands its dictionary to the private constructor and clears
 * its own field, so that builder value can no longer change it. Lookups, counts and the LINQ-style
 * queries read the wrapped dictionary directly, and the query methods drive the struct Enumerator
 * through StrongEnumeratorHelper. Equality is identity of the wrapped dictionary, not of its
 * contents. A default instance wraps null: IsValid and IsInvalidOrEmpty can test for it, while
 * most other members dereference the field.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.Helpers;
using Galmeria.Collections.Interfaces;
using Galmeria.Collections.ReadOnly.Dictionary;
using Galmeria.Extensions;

namespace Galmeria.Collections.Constant.Dictionary;

/// <summary>
/// Being a struct, copies share the same wrapped dictionary, and default(ConstantDictionary) has no
/// dictionary at all.
/// </summary>
public readonly struct ConstantDictionary<TKey, TValue> : IEquatable<ConstantDictionary<TKey, TValue>>
    where TKey : notnull
{
    /// <summary>
    /// A single shared empty instance. Because equality is by reference, Empty equals only itself
    /// and its copies, not another empty dictionary produced by a builder.
    /// </summary>
    public static readonly ConstantDictionary<TKey, TValue> Empty = new(new());

    /// <summary>
    /// Set only by the private constructor, which in this file is reached from Empty and
    /// MoveToConstant; null in a default instance.
    /// </summary>
    private readonly Dictionary<TKey, TValue> _dictionary;

    private ConstantDictionary(Dictionary<TKey, TValue> dictionary)
    {
        _dictionary = dictionary;
    }

    public int Count => _dictionary.Count;

    public IEnumerable<TKey> Keys => _dictionary.Keys;

    public IEnumerable<TValue> Values => _dictionary.Values;

    /// <summary>
    /// Throws KeyNotFoundException for a missing key, as Dictionary's indexer does; TryGetValue
    /// probes without throwing.
    /// </summary>
    public TValue this[TKey key] => _dictionary[key];

    /// <summary>
    /// False only for a default instance, whose field was never set; the null-forgiving operator
    /// silences the non-null annotation on the field.
    /// </summary>
    public bool IsValid => _dictionary != null!;

    public bool IsEmpty => _dictionary.Count == 0;

    /// <summary>
    /// Tests null first, so unlike IsEmpty it can be read on a default instance without a
    /// NullReferenceException.
    /// </summary>
    public bool IsInvalidOrEmpty => _dictionary == null! || _dictionary.Count == 0;

    #region Conversion Operators

    /// <summary>
    /// Hands the wrapped dictionary itself, not a copy, to the ReadOnlyDictionary constructor.
    /// </summary>
    public static implicit operator ReadOnlyDictionary<TKey, TValue>(ConstantDictionary<TKey, TValue> dictionary)
    {
        return new(dictionary._dictionary);
    }

    #endregion

    #region Construction

    /// <summary>
    /// Internal, so code outside the assembly cannot start a builder through this method. Capacity
    /// only presizes the dictionary; for example, 10 reserves room for ten entries before it has to
    /// grow.
    /// </summary>
    internal static Builder CreateBuilder(int capacity = 0)
    {
        return new(capacity);
    }

    /// <summary>
    /// Rejects a null key through Guard before asking the dictionary.
    /// </summary>
    public bool ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        return _dictionary.ContainsKey(key);
    }

    #endregion

    #region Enumerating Methods

    /// <summary>
    /// Applies the selector to each pair through the struct enumerator. How an empty dictionary is
    /// handled is left to StrongEnumeratorHelper.Max.
    /// </summary>
    public int Max(Func<KeyValuePair<TKey, TValue>, int> selector)
    {
        return StrongEnumeratorHelper.Max<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), selector);
    }

    /// <summary>
    /// Order follows Dictionary enumeration order, which is not key order. An empty dictionary
    /// reaches ThrowNoElementsException.
    /// </summary>
    public KeyValuePair<TKey, TValue> First()
    {
        if (!StrongEnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(),
                out var firstItem))
            ThrowHelper.ThrowNoElementsException();

        return firstItem;
    }

    /// <summary>
    /// On empty input this returns default KeyValuePair, whose key and value are both default; for
    /// example, (0, null) for int keys and string values.
    /// </summary>
    public KeyValuePair<TKey, TValue> FirstOrDefault()
    {
        StrongEnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), out var firstItem);
        return firstItem;
    }

    /// <summary>
    /// No match, including on an empty dictionary, is reported through ThrowNoMatchException rather
    /// than the no-elements one.
    /// </summary>
    public KeyValuePair<TKey, TValue> First(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        if (!StrongEnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), predicate,
                out var firstItem))
            ThrowHelper.ThrowNoMatchException();

        return firstItem;
    }

    public KeyValuePair<TKey, TValue> FirstOrDefault(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), predicate,
            out var firstItem);
        return firstItem;
    }

    /// <summary>
    /// Walks the whole enumeration to reach the last pair, so it costs one pass over every entry.
    /// </summary>
    public KeyValuePair<TKey, TValue> Last()
    {
        if (!StrongEnumeratorHelper.TryGetLast<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), out var lastItem))
            ThrowHelper.ThrowNoElementsException();

        return lastItem;
    }

    public KeyValuePair<TKey, TValue> LastOrDefault()
    {
        StrongEnumeratorHelper.TryGetLast<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), out var lastItem);
        return lastItem;
    }

    public bool All(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        return StrongEnumeratorHelper.All<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), predicate);
    }

    /// <summary>
    /// Decides by Count before enumerating. A count of 0 throws no-elements, 2 or more throws
    /// more-than-one, and only a count of exactly 1 reaches the enumerator.
    /// </summary>
    public KeyValuePair<TKey, TValue> Single()
    {
        var count = _dictionary.Count;

        if (count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (count > 1)
            ThrowHelper.ThrowMoreThanOneElementException();

        var enumerator = GetEnumerator();
        // The enumerator is a mutable struct held in a local, so MoveNext advances this copy and
        // Current then reads the one pair that Count proved exists.
        enumerator.MoveNext();
        return enumerator.Current;
    }

    /// <summary>
    /// Differs from Single only for empty input, which returns default instead of throwing; two or
    /// more entries still throw.
    /// </summary>
    public KeyValuePair<TKey, TValue> SingleOrDefault()
    {
        var count = _dictionary.Count;

        if (count == 0)
            return default;

        if (count > 1)
            ThrowHelper.ThrowMoreThanOneElementException();

        var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }

    /// <summary>
    /// Empty input is reported as no elements before the predicate ever runs. With entries present,
    /// a false result from TryGetSingle is reported as no match.
    /// </summary>
    public KeyValuePair<TKey, TValue> Single(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        if (_dictionary.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (!StrongEnumeratorHelper.TryGetSingle<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), predicate,
                out var singleItem))
            ThrowHelper.ThrowNoMatchException();

        return singleItem;
    }

    /// <summary>
    /// Does no emptiness check of its own; whatever TryGetSingle leaves in singleItem is returned.
    /// </summary>
    public KeyValuePair<TKey, TValue> SingleOrDefault(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetSingle<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), predicate,
            out var singleItem);
        return singleItem;
    }

    /// <summary>
    /// Reads Count only, with no enumeration.
    /// </summary>
    public bool Any()
    {
        return _dictionary.Count > 0;
    }

    /// <summary>
    /// Stops at the first pair the predicate accepts; the found pair itself is discarded.
    /// </summary>
    public bool Any(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        return StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);
    }

    #endregion

    #region Conversion/Duplication Methods

    /// <summary>
    /// Returns the wrapped dictionary itself through a read-only interface, so it shows the same
    /// entries with no copy made.
    /// </summary>
    public IReadOnlyDictionary<TKey, TValue> AsReadOnly()
    {
        return _dictionary;
    }

    public IEnumerable<KeyValuePair<TKey, TValue>> AsEnumerable()
    {
        return _dictionary;
    }

    #endregion

    #region Enumerating

    /// <summary>
    /// Wraps the dictionary's struct enumerator. Because Enumerator has Current and MoveNext,
    /// foreach over this type binds to this method by pattern rather than through IEnumerable.
    /// </summary>
    public Enumerator GetEnumerator()
    {
        return new(_dictionary.GetEnumerator());
    }

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        return _dictionary.TryGetValue(key, out value);
    }

    #endregion

    #region Comparison

    /// <summary>
    /// Two instances are equal only when they wrap the same Dictionary object, so two dictionaries
    /// with equal contents compare unequal. Two default instances are equal, since both fields are
    /// null.
    /// </summary>
    public bool Equals(ConstantDictionary<TKey, TValue> other)
    {
        return ReferenceEquals(_dictionary, other._dictionary);
    }

    public override bool Equals(object? obj)
    {
        return obj is ConstantDictionary<TKey, TValue> other && ReferenceEquals(other._dictionary, _dictionary);
    }

    /// <summary>
    /// Uses the dictionary object's own hash, which matches the reference-based equality.
    /// </summary>
    public override int GetHashCode()
    {
        return _dictionary.GetHashCode();
    }

    #endregion

    #region To[T]

    /// <summary>
    /// Copies the pairs into a new array in enumeration order via LINQ.
    /// </summary>
    public KeyValuePair<TKey, TValue>[] ToArray()
    {
        return _dictionary.ToArray();
    }

    /// <summary>
    /// Only the key is projected and each value is carried over unchanged. Projected keys may
    /// repeat, since an array keeps duplicates.
    /// </summary>
    public KeyValuePair<TKeyTo, TValue>[] ToArray<TKeyTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector)
        where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return _dictionary.Select(kvp => new KeyValuePair<TKeyTo, TValue>(keySelector(kvp), kvp.Value)).ToArray();
    }

    public KeyValuePair<TKeyTo, TValueTo>[] ToArray<TKeyTo, TValueTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
        where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        return _dictionary.Select(kvp => new KeyValuePair<TKeyTo, TValueTo>(keySelector(kvp), valueSelector(kvp)))
            .ToArray();
    }

    public List<KeyValuePair<TKey, TValue>> ToList()
    {
        return _dictionary.ToList();
    }

    public List<KeyValuePair<TKeyTo, TValue>> ToList<TKeyTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector)
        where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return _dictionary.Select(kvp => new KeyValuePair<TKeyTo, TValue>(keySelector(kvp), kvp.Value))
            .ToList();
    }

    public List<KeyValuePair<TKeyTo, TValueTo>> ToList<TKeyTo, TValueTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
        where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        return _dictionary.Select(kvp => new KeyValuePair<TKeyTo, TValueTo>(keySelector(kvp), valueSelector(kvp)))
            .ToList();
    }

    public HashSet<KeyValuePair<TKey, TValue>> ToHashSet()
    {
        return new(_dictionary);
    }

    /// <summary>
    /// Pairs are copied into a new set, so pairs that project to an equal key and value collapse
    /// into one entry.
    /// </summary>
    public HashSet<KeyValuePair<TKeyTo, TValue>> ToHashSet<TKeyTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector) where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return new(_dictionary.Select(pair => new KeyValuePair<TKeyTo, TValue>(keySelector(pair), pair.Value)));
    }

    public HashSet<KeyValuePair<TKeyTo, TValueTo>> ToHashSet<TKeyTo, TValueTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector) where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        return new(_dictionary.Select(kvp => new KeyValuePair<TKeyTo, TValueTo>(keySelector(kvp), valueSelector(kvp))));
    }

    /// <summary>
    /// Uses the copy constructor, so the result is a new mutable dictionary independent of this
    /// one.
    /// </summary>
    public Dictionary<TKey, TValue> ToDictionary()
    {
        return new(_dictionary);
    }

    /// <summary>
    /// If two pairs project to the same key, Enumerable.ToDictionary throws ArgumentException.
    /// </summary>
    public Dictionary<TKeyTo, TValue> ToDictionary<TKeyTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector) where TKeyTo : notnull
    {
        return _dictionary.ToDictionary(keySelector, kvp => kvp.Value);
    }

    public Dictionary<TKeyTo, TValueTo> ToDictionary<TKeyTo, TValueTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector) where TKeyTo : notnull
    {
        return _dictionary.ToDictionary(keySelector, valueSelector);
    }

    /// <summary>
    /// Delegates with a value selector that returns each value unchanged.
    /// </summary>
    public ConstantDictionary<TKeyTo, TValue> ToConstantDictionary<TKeyTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector)
        where TKeyTo : notnull
    {
        return ToConstantDictionary(keySelector, kvp => kvp.Value);
    }

    public ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKeyTo, TValueTo>(
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
        where TKeyTo : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        // Presized to the source count, since each source pair yields exactly one entry.
        var builder = ConstantDictionary<TKeyTo, TValueTo>.CreateBuilder(_dictionary.Count);

        foreach (var kvp in _dictionary)
            builder.Add(keySelector(kvp), valueSelector(kvp));

        // The builder is a local used once, so after the move nothing else holds a builder over
        // the result's dictionary.
        return builder.MoveToConstant();
    }

    #endregion

    #region Builder

    /// <summary>
    /// Mutable struct: copying it copies the reference to the same dictionary. MoveToConstant
    /// clears only the field of the value it is called on.
    /// </summary>
    public struct Builder
    {
        /// <summary>
        /// Null after MoveToConstant; the members check for this before use.
        /// </summary>
        private Dictionary<TKey, TValue> _dictionary;

        internal Builder(int capacity = 0)
        {
            _dictionary = new(capacity);
        }

        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Count;
            }
        }

        public ICollection<TKey> Keys
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Keys;
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Values;
            }
        }

        /// <summary>
        /// The setter adds a new entry or overwrites an existing one, unlike Add, which throws on
        /// an existing key.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                Guard.ThrowIf.Argument.IsNull(key);

                ThrowIfAlreadyMoved();
                return _dictionary[key];
            }
            set
            {
                Guard.ThrowIf.Argument.IsNull(key);

                ThrowIfAlreadyMoved();
                _dictionary[key] = value;
            }
        }

        public void Clear()
        {
            ThrowIfAlreadyMoved();
            _dictionary.Clear();
        }

        /// <summary>
        /// Adds pair by pair with Add, so a key that is already present throws partway, leaving the
        /// earlier pairs of items added.
        /// </summary>
        public void AddRange(ImmutableDictionary<TKey, TValue> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();

            foreach (var (key, value) in items)
                _dictionary.Add(key, value);
        }

        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();

            _dictionary.AddRange(items);
        }

        public void AddRange(ConstantDictionary<TKey, TValue> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();

            _dictionary.AddRange(items);
        }

        public void Add(TKey key, TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key);
            ThrowIfAlreadyMoved();

            _dictionary.Add(key, value);
        }

        public bool ContainsKey(TKey key)
        {
            Guard.ThrowIf.Argument.IsNull(key);
            ThrowIfAlreadyMoved();

            return _dictionary.ContainsKey(key);
        }

        public bool Remove(TKey key)
        {
            Guard.ThrowIf.Argument.IsNull(key);
            ThrowIfAlreadyMoved();

            return _dictionary.Remove(key);
        }

        public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key);
            ThrowIfAlreadyMoved();

            return _dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Transfers ownership without copying. The field is nulled before returning, so a second
        /// call, or any later member on this builder value, hits ThrowIfAlreadyMoved.
        /// </summary>
        public ConstantDictionary<TKey, TValue> MoveToConstant()
        {
            ThrowIfAlreadyMoved();

            var dictionary = _dictionary;
            _dictionary = null!;

            return new(dictionary);
        }

        /// <summary>
        /// MemberNotNull lets the compiler treat _dictionary as non-null after this returns. It is
        /// internal so the extension methods can check a builder too.
        /// </summary>
        [MemberNotNull(nameof(_dictionary))]
        internal void ThrowIfAlreadyMoved()
        {
            if (_dictionary == null)
                ThrowExceptionHelper.ResultAlreadyBuilt();
        }
    }

    #endregion

    #region Enumerator

    /// <summary>
    /// Thin wrapper over Dictionary's struct enumerator. The field is not readonly, so MoveNext
    /// advances it in place.
    /// </summary>
    public struct Enumerator : IStrongEnumerator<KeyValuePair<TKey, TValue>>
    {
        private Dictionary<TKey, TValue>.Enumerator _enumerator;

        internal Enumerator(Dictionary<TKey, TValue>.Enumerator enumerator)
        {
            _enumerator = enumerator;
        }

        public KeyValuePair<TKey, TValue> Current => _enumerator.Current;

        public bool MoveNext()
        {
            return _enumerator.MoveNext();
        }
    }

    #endregion
}
