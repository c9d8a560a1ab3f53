/*
 * Wraps a Dictionary or ImmutableDictionary in a read-only ref struct that keeps a reference to
 * the source rather than a copy, so later changes to a Dictionary show through it. Some queries go
 * straight to the stored IReadOnlyDictionary, such as Count, the indexer and the lookups. Others
 * create a ReadOnlyDictionaryEnumerator and hand it to StructLinq helpers such as TryGetFirst,
 * TryGetSingle and Max. A default instance holds null, so IsValid and IsValidAndNotEmpty are the
 * members to test before using it.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;
// ReSharper disable InconsistentNaming

namespace Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;

[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
// ReSharper disable once ConvertNullableToShortForm
public readonly ref struct ReadOnlyDictionary<TKey, TValue> where TKey : notnull
{
    private readonly IReadOnlyDictionary<TKey, TValue> _dictionary;

    public ReadOnlyDictionary(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        _dictionary = dictionary;
    }

    public ReadOnlyDictionary(ImmutableDictionary<TKey, TValue> immutableDictionary)
    {
        Guard.ThrowIf.Argument.IsNull(immutableDictionary);
        _dictionary = immutableDictionary;
    }

    public int Count => _dictionary.Count;
    /// <summary>
    /// A missing key follows the wrapped dictionary, and both supported types throw
    /// KeyNotFoundException.
    /// </summary>
    public TValue this[TKey key] => _dictionary[key];

    public IEnumerable<TKey> Keys => _dictionary.Keys;
    public IEnumerable<TValue> Values => _dictionary.Values;

    /// <summary>
    /// On a default instance, Count, IsEmpty, the indexer and the lookups throw
    /// NullReferenceException because _dictionary is null.
    /// </summary>
    public bool IsValid => _dictionary != null;
    public bool IsEmpty => _dictionary.Count == 0;
    /// <summary>
    /// The null-conditional makes a null dictionary compare as null &gt; 0, which is false.
    /// </summary>
    public bool IsValidAndNotEmpty => _dictionary?.Count > 0;

    public static implicit operator ReadOnlyDictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        return new ReadOnlyDictionary<TKey, TValue>(dictionary);
    }

    public static implicit operator ReadOnlyDictionary<TKey, TValue>(ImmutableDictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);

        return new ReadOnlyDictionary<TKey, TValue>(dictionary);
    }

    /// <summary>
    /// Wraps a new ReadOnlyDictionaryEnumerator in a SelectEnumerator and keeps the enumerator
    /// types in the signature, so StructLinq conversions such as ToConstantList receive the
    /// concrete TEnumerator.
    /// </summary>
    public StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, ReadOnlyDictionaryEnumerator<TKey, TValue>>> Select<TResult>(Func<KeyValuePair<TKey, TValue>, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);

        return new StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, ReadOnlyDictionaryEnumerator<TKey, TValue>>>(
            new SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
                GetEnumerator(), selector));
    }

    public StructEnumerable<KeyValuePair<TKey, TValue>, WhereEnumerator<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>> Where(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        return new StructEnumerable<KeyValuePair<TKey, TValue>, WhereEnumerator<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>>(
            new WhereEnumerator<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
                GetEnumerator(), predicate));
    }

    public bool ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        return _dictionary.ContainsKey(key);
    }

    #region Linq Methods

    public int Max(Func<KeyValuePair<TKey, TValue>, int> selector) => GetEnumerator().Max(selector);

    /// <summary>
    /// Order follows the wrapped dictionary's enumeration; an empty dictionary throws the
    /// no-elements error.
    /// </summary>
    public KeyValuePair<TKey, TValue> First()
    {
        if (!GetEnumerator().TryGetFirst(out var element))
            ThrowHelper.ThrowNoElementsException();

        return element;
    }

    public KeyValuePair<TKey, TValue> FirstOrDefault()
    {
        // The TryGetFirst result is ignored, so the returned value is whatever element holds when
        // it reports false.
        GetEnumerator().TryGetFirst(out var element);
        return element;
    }

    public KeyValuePair<TKey, TValue> First(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        if (!GetEnumerator().TryGetFirst(predicate, out var element))
            ThrowHelper.ThrowNoMatchException();

        return element;
    }

    public KeyValuePair<TKey, TValue> FirstOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        GetEnumerator().TryGetFirst(predicate, out var element);
        return element;
    }

    public KeyValuePair<TKey, TValue> Last()
    {
        if (!GetEnumerator().TryGetLast(out var element))
            ThrowHelper.ThrowNoElementsException();

        return element;
    }

    public KeyValuePair<TKey, TValue>? LastOrDefault()
    {
        GetEnumerator().TryGetLast(out var element);
        return element;
    }

    public bool All(Predicate<KeyValuePair<TKey, TValue>> predicate)
        => GetEnumerator().All(predicate);

    public KeyValuePair<TKey, TValue> Single()
    {
        // Count decides the case before any enumeration: 0 and more than 1 throw, so only a count
        // of exactly 1 reaches the enumerator below.
        var count = _dictionary.Count;
        switch (count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        using var enumerator = GetEnumerator();
        // With exactly one entry, a single MoveNext places Current on it, and the using
        // declaration disposes the enumerator.
        enumerator.MoveNext();
        return enumerator.Current;

    }

    public KeyValuePair<TKey, TValue> SingleOrDefault()
    {
        var count = _dictionary.Count;
        switch (count)
        {
            case 0:
                // An empty dictionary returns a KeyValuePair with default key and value, while two
                // or more entries still throw.
                return default;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }

    public KeyValuePair<TKey, TValue> Single(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // An empty dictionary reports no elements rather than no match; otherwise TryGetSingle
        // decides the result.
        if (_dictionary.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (!GetEnumerator().TryGetSingle(predicate, out var element))
            ThrowHelper.ThrowNoMatchException();

        return element;
    }

    public KeyValuePair<TKey, TValue> SingleOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        GetEnumerator().TryGetSingle(predicate, out var element);
        return element;
    }

    /// <summary>
    /// Answered from Count without enumerating.
    /// </summary>
    public bool Any() => _dictionary.Count > 0;

    public bool Any(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // Returns true as soon as TryGetFirst finds one matching pair.
        return GetEnumerator().TryGetFirst(predicate, out _);
    }

    #endregion

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        return _dictionary.TryGetValue(key, out value);
    }

    /// <summary>
    /// Both methods return the wrapped dictionary object itself, not a copy.
    /// </summary>
    public IReadOnlyDictionary<TKey, TValue> AsReadOnly() => _dictionary;

    public IEnumerable<KeyValuePair<TKey, TValue>> AsEnumerable() => _dictionary;

    /// <summary>
    /// ToArray is the System.Linq extension, which gives a snapshot array of the pairs.
    /// </summary>
    public KeyValuePair<TKey, TValue>[] ToArray() => _dictionary.ToArray();

    /// <summary>
    /// Each call creates a new enumerator over the stored dictionary, which foreach and the query
    /// methods above use.
    /// </summary>
    public ReadOnlyDictionaryEnumerator<TKey, TValue> GetEnumerator() => new(_dictionary);
}
