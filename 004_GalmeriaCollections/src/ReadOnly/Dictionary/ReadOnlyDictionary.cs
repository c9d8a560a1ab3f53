using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Galmeria.Collections.Helpers;
using Galmeria.Collections.Interfaces;

namespace Galmeria.Collections.ReadOnly.Dictionary;

/// <summary>
/// Read-only dictionary.
/// This is high-performance collection that can hold many elements or 0 elements (<see langword="Empty"/>).
/// </summary>
/// <typeparam name="TKey">Key type in dictionary. It's use <see cref="IEqualityComparer{T}"/>.</typeparam>
/// <typeparam name="TValue">Type of element in the dictionary.</typeparam>
public readonly ref struct ReadOnlyDictionary<TKey, TValue>
{
    /// <summary>
    /// Holds either a Dictionary or an ImmutableDictionary; _dictionaryType records which one so
    /// the enumerator can cast back to it.
    /// </summary>
    private readonly IReadOnlyDictionary<TKey, TValue> _dictionary;
    /// <summary>
    /// Must always agree with the runtime type of _dictionary, because Enumerator casts on this
    /// value.
    /// </summary>
    private readonly DictionaryType _dictionaryType;

    public ReadOnlyDictionary(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);

        _dictionary     = dictionary;
        _dictionaryType = DictionaryType.Dictionary;
    }

    public ReadOnlyDictionary(ImmutableDictionary<TKey, TValue> immutableDictionary)
    {
        Guard.ThrowIf.Argument.IsNull(immutableDictionary);

        _dictionary     = immutableDictionary;
        _dictionaryType = DictionaryType.ImmutableDictionary;
    }

    /// <summary>
    /// Number of elements in the dictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Count => _dictionary.Count;

    /// <summary>
    /// Return an element by key: <see cref="TValue"/> from read-only dictionary.
    /// </summary>
    /// <param name="key">The zero-based key of the element to get.</param>
    /// <returns>The element by key in the read-only dictionary.</returns>
    /// <exception cref="KeyNotFoundException"> the key isn't valid.</exception>
    public TValue this[TKey key] => _dictionary[key];

    /// <summary>
    /// All keys of read-only dictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<TKey> Keys => _dictionary.Keys;

    /// <summary>
    /// All values of read-only dictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<TValue> Values => _dictionary.Values;

    /// <summary>
    /// Returns true if this read-only dictionary is valid, increase performance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsValid => _dictionary != null;

    /// <summary>
    /// Returns true if the dictionary is empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEmpty => _dictionary.Count == 0;

    /// <summary>
    /// Returns true if this read-only dictionary is invalid or empty, increase performance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInvalidOrEmpty => _dictionary == null || _dictionary.Count == 0;


    /// <summary>
    /// Convert type <see cref="Dictionary{TKey,TValue}"/> to <see cref="ReadOnlyDictionary{TKey,TValue}"/>.
    /// </summary>
    public static implicit operator ReadOnlyDictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);

        return new ReadOnlyDictionary<TKey, TValue>(dictionary);
    }

    /// <summary>
    /// Convert type <see cref="ImmutableDictionary{TKey,TValue}"/> to <see cref="ReadOnlyDictionary{TKey,TValue}"/>.
    /// </summary>
    public static implicit operator ReadOnlyDictionary<TKey, TValue>(ImmutableDictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);

        return new ReadOnlyDictionary<TKey, TValue>(dictionary);
    }

    /// <returns>True if there is an element with the specified key, otherwise false.</returns>
    public bool ContainsKey(TKey key)
    {
        // A null key is rejected by this guard first, so the wrapper's own exception is thrown
        // instead of whatever the underlying dictionary would throw.
        Guard.ThrowIf.Argument.IsNull(key);

        return _dictionary.ContainsKey(key);
    }

    /// <summary>
    /// Invokes a transform function on each element of a sequence and returns the maximum Int32 value.
    /// </summary>
    /// <param name="selector">A transform function to apply to each element.</param>
    /// <returns>The maximum value in the sequence.</returns>
    public int Max(Func<KeyValuePair<TKey, TValue>, int> selector)
    {
        // The scan uses the struct enumerator; what happens on an empty dictionary is decided by
        // StrongEnumeratorHelper.Max.
        return StrongEnumeratorHelper.Max<KeyValuePair<TKey, TValue>, Enumerator>(GetEnumerator(), selector);
    }

    /// <summary>
    /// Try to get first element of read-only hashTable.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public KeyValuePair<TKey, TValue> First()
    {
        if(!StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), out KeyValuePair<TKey, TValue> firstElement))
            ThrowHelper.ThrowNoElementsException();

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only hashTable.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    public KeyValuePair<TKey, TValue> FirstOrDefault()
    {
        StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), out KeyValuePair<TKey, TValue> firstElement);

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only dictionary that match predicate.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or haven't matches.</exception>
    public KeyValuePair<TKey, TValue> First(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        if (!StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out KeyValuePair<TKey, TValue> firstElement))
            ThrowHelper.ThrowNoMatchException();

        return firstElement;
    }

    /// <summary>
    /// Try to get first element of read-only dictionary that match predicate.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    public KeyValuePair<TKey, TValue> FirstOrDefault(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out KeyValuePair<TKey, TValue> firstElement);

        return firstElement;
    }

    /// <summary>
    /// Try to get last element of read-only dictionary.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty.</exception>
    public KeyValuePair<TKey, TValue> Last()
    {
        // Finding the last element walks the whole dictionary, so this costs O(n) work, unlike the
        // list's indexed Last.
        if(!StrongEnumeratorHelper.TryGetLast(GetEnumerator(), out KeyValuePair<TKey, TValue> lastElement))
            ThrowHelper.ThrowNoElementsException();

        return lastElement;
    }

    /// <summary>
    /// Try to get last element of read-only hashTable.
    /// </summary>
    /// <returns> Default value if sequence is empty.</returns>
    public KeyValuePair<TKey, TValue>? LastOrDefault()
    {
        // The return type is nullable, yet an empty dictionary still returns a default
        // KeyValuePair wrapped as a value, never null.
        StrongEnumeratorHelper.TryGetLast(GetEnumerator(), out KeyValuePair<TKey, TValue> lastElement);

        return lastElement;
    }

    /// <summary>
    /// Check is all elements match predicate.
    /// </summary>
    public bool All(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        return StrongEnumeratorHelper.All(GetEnumerator(), predicate);
    }

    /// <summary>
    /// Try to get first element of read-only hashTable.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty or contains more than one element.</exception>
    public KeyValuePair<TKey, TValue> Single()
    {
        // Count is checked first so that zero or several entries throw before any enumeration;
        // only exactly one entry reaches the code below.
        if (_dictionary.Count <= 1)
        {
            if (_dictionary.Count == 0)
                ThrowHelper.ThrowNoElementsException();
        }
        else
            ThrowHelper.ThrowMoreThanOneElementException();

        Enumerator enumerator = GetEnumerator();

        // The MoveNext result is not checked because the count check above leaves exactly one
        // entry.
        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// Try to get first element of read-only hashTable.
    /// </summary>
    /// <returns> Default value if sequence is empty.</returns>
    /// <exception cref="InvalidOperationException"> if sequence contains more than one element.</exception>
    public KeyValuePair<TKey, TValue> SingleOrDefault()
    {
        if (_dictionary.Count <= 1)
        {
            if (_dictionary.Count == 0)
                return default;
        }
        else
            ThrowHelper.ThrowMoreThanOneElementException();

        Enumerator enumerator = GetEnumerator();

        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// Try to get first element of read-only dictionary that match predicate.
    /// </summary>
    /// <exception cref="InvalidOperationException"> if sequence is empty, haven't matches or contains more then one element that match predicate.</exception>
    public KeyValuePair<TKey, TValue> Single(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        // An empty dictionary throws the no-elements exception, so the no-match exception below
        // applies only when entries exist.
        if (_dictionary.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (!StrongEnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out KeyValuePair<TKey, TValue> singleElement))
            ThrowHelper.ThrowNoMatchException();

        return singleElement;
    }

    /// <summary>
    /// Try to get first element of read-only dictionary that match predicate.
    /// </summary>
    /// <returns> Default value if sequence is empty or haven't matches.</returns>
    /// <exception cref="InvalidOperationException"> if sequence contains more than one element that match predicate.</exception>
    public KeyValuePair<TKey, TValue> SingleOrDefault(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        StrongEnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out KeyValuePair<TKey, TValue> singleElement);

        return singleElement;
    }

    /// <returns>True if at least one element in collection exists, otherwise false.</returns>
    public bool Any()
    {
        return _dictionary.Count > 0;
    }

    /// <summary>
    /// Check is at least one element matches predicate.
    /// </summary>
    /// <returns>True if at least one element matches predicate, otherwise false.</returns>
    public bool Any(Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        return StrongEnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);
    }

    /// <returns>True if the key is found..</returns>
    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        // Same null-key guard as ContainsKey, applied before the lookup.
        Guard.ThrowIf.Argument.IsNull(key);

        return _dictionary.TryGetValue(key, out value);
    }

    /// <returns> Return source object <see cref="IReadOnlyDictionary{TKey,TValue}"/>.</returns>
    public IReadOnlyDictionary<TKey, TValue> AsReadOnly() => _dictionary;

    /// <summary>
    /// Return source object <see cref="IEnumerable{T}"/>.
    /// </summary>
    /// <returns>Source object <see cref="IEnumerable{T}"/>.</returns>
    public IEnumerable<KeyValuePair<TKey, TValue>> AsEnumerable() => _dictionary;

    /// <summary>
    /// Create an array from elements of read-only dictionary.
    /// </summary>
    /// <returns> An array of elements from read-only dictionary. </returns>
    public KeyValuePair<TKey, TValue>[] ToArray()
    {
        return _dictionary.ToArray();
    }

    /// <summary>
    /// The enumerator is a struct chosen by the stored dictionary type, so foreach over the wrapper
    /// goes through no interface enumerator.
    /// </summary>
    public Enumerator GetEnumerator() => new(_dictionary, _dictionaryType);

    public struct Enumerator : IStrongEnumerator<KeyValuePair<TKey, TValue>>
    {
        private readonly DictionaryType _dictionaryType;
        private Dictionary<TKey, TValue>.Enumerator _dictionaryEnumerator;
        private ImmutableDictionary<TKey, TValue>.Enumerator _immutableDictionaryEnumerator;

        /// <summary>
        /// Both enumerator fields are set to default first because a struct constructor must assign
        /// every field; only the one matching dictionaryType is replaced.
        /// </summary>
        internal Enumerator(IReadOnlyDictionary<TKey, TValue> dictionary, DictionaryType dictionaryType)
        {
            _dictionaryEnumerator = default;
            _immutableDictionaryEnumerator = default;
            
            Guard.ThrowIf.Argument.IsNull(dictionary);

            _dictionaryType = dictionaryType;

            switch (dictionaryType)
            {
                case DictionaryType.Dictionary:
                    // This cast is valid only because _dictionaryType was set by the matching
                    // constructor.
                    _dictionaryEnumerator = ((Dictionary<TKey, TValue>)dictionary).GetEnumerator();
                    break;
                case DictionaryType.ImmutableDictionary:
                    _immutableDictionaryEnumerator = ((ImmutableDictionary<TKey, TValue>)dictionary).GetEnumerator();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dictionaryType), dictionaryType, null);
            }
        }

        public KeyValuePair<TKey, TValue> Current
        {
            get
            {
                return _dictionaryType switch
                {
                    DictionaryType.Dictionary => _dictionaryEnumerator.Current,
                    DictionaryType.ImmutableDictionary => _immutableDictionaryEnumerator.Current,
                    _ => throw new ArgumentOutOfRangeException(nameof(_dictionaryType), _dictionaryType, null)
                };
            }
        }

        public bool MoveNext()
        {
            return _dictionaryType switch
            {
                DictionaryType.Dictionary => _dictionaryEnumerator.MoveNext(),
                DictionaryType.ImmutableDictionary => _immutableDictionaryEnumerator.MoveNext(),
                _ => throw new ArgumentOutOfRangeException(nameof(_dictionaryType), _dictionaryType, null)
            };
        }
    }

    /// <summary>
    /// Used only to choose the concrete enumerator; it is internal, so outside code cannot pass
    /// other values.
    /// </summary>
    internal enum DictionaryType
    {
        Dictionary,
        ImmutableDictionary
    }
}
