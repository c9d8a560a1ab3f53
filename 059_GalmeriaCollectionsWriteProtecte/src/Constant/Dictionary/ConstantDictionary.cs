using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.Enumerators;
using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.Extensions;
using Guard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;

namespace Galmeria.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// Represents an immutable dictionary.
/// <para>This type is backed by a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}" />.</para>
/// </summary>
/// <typeparam name="TKey">The type of dictionary's keys.</typeparam>
/// <typeparam name="TValue">The type of dictionary's values.</typeparam>
[StructShouldBeCheckedBeforeUse("IsValid", "IsValidAndNotEmpty")]
public readonly struct ConstantDictionary<TKey, TValue> : IEquatable<ConstantDictionary<TKey, TValue>>
{
    /// <summary>
    /// Shared by every caller. It wraps its own fresh dictionary that no builder holds, so it is
    /// valid and empty (IsValid true, IsEmpty true), unlike default(ConstantDictionary), whose
    /// field is null.
    /// </summary>
    public static readonly ConstantDictionary<TKey, TValue> Empty = new(new());
    private readonly Dictionary<TKey, TValue> _dictionary;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConstantDictionary{TKey,TValue}" /> struct with the specified dictionary.
    /// </summary>
    /// <param name="dictionary">
    /// The dictionary to be wrapped. The caller loses its ability to modify <paramref name="dictionary" /> as long as the intended immutable instance exists,
    /// unless the caller is OK with mutations being available to be observed on this immutable instance.
    /// </param>
    private ConstantDictionary(Dictionary<TKey, TValue> dictionary) => _dictionary = dictionary;

    /// <summary>
    /// Returns the number of key/value pairs in the dictionary.
    /// </summary>
    public int Count => _dictionary.Count;

    /// <summary>
    /// Gets a collection containing the keys in the dictionary.
    /// </summary>
    /// <returns>
    /// A <see cref="Dictionary{TKey,TValue}.KeyCollection" /> that contains the keys in the dictionary.
    /// </returns>
    public Dictionary<TKey, TValue>.KeyCollection Keys => _dictionary.Keys;

    /// <summary>
    /// Gets a collection containing the values in the dictionary.
    /// </summary>
    /// <returns>
    /// A <see cref="Dictionary{TKey,TValue}.ValueCollection" /> that contains the values in the dictionary.
    /// </returns>
    public Dictionary<TKey, TValue>.ValueCollection Values => _dictionary.Values;

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key whose value to get.
    /// </param>
    /// <returns>
    /// The value associated with the specified key. If the specified key is not found, a <see cref="KeyNotFoundException" /> is thrown.
    /// </returns>
    public TValue this[TKey key] => _dictionary[key];

    /// <summary>
    /// Checks whether this is not an uninitialized <see cref="ConstantDictionary{TKey,TValue}" />.
    /// </summary>
    public bool IsValid => _dictionary != null;

    /// <summary>
    /// Checks whether this dictionary is empty.
    /// </summary>
    public bool IsEmpty => _dictionary.Count == 0;

    /// <summary>
    /// Checks whether this is not an uninitialized <see cref="ConstantDictionary{TKey,TValue}" />, and whether it is not empty.
    /// </summary>
    public bool IsValidAndNotEmpty
    {
        get
        {
            // Reads the field once into a local, so the null test and the Count read see the same
            // reference. On default(ConstantDictionary) the field is null, and the && stops before
            // Count is read.
            var dictionary = _dictionary;
            return dictionary != null && dictionary.Count > 0;
        }
    }

    /// <summary>
    /// Gets the comparer that is used to determine equality of keys for the dictionary.
    /// </summary>
    public IEqualityComparer<TKey> Comparer => _dictionary.Comparer;

    /// <summary>
    /// Casts an immutable wrapper for dictionary as an instance of its respective non-immutable counterpart.
    /// </summary>
    /// <param name="dictionary">
    /// An immutable wrapper for a dictionary.
    /// </param>
    /// <returns>
    /// An instance of <see cref="ReadOnlyDictionary{TKey,TValue}" /> that is backed by <paramref name="dictionary" />. This is an O(1) operation.
    /// </returns>
    public static implicit operator ReadOnlyDictionary<TKey, TValue>(ConstantDictionary<TKey, TValue> dictionary)
    {
        // A default struct would otherwise produce a ReadOnlyDictionary over a null dictionary.
        // Here it is rejected at the conversion instead of failing at the first lookup.
        Guard.ThrowIf.Argument.IsStructNotInitialized(dictionary.IsValid, nameof(dictionary));
        return new(dictionary._dictionary);
    }

    /// <summary>
    /// Creates a collection with the specified capacity that can be populated and then converted to an immutable dictionary.
    /// </summary>
    /// <param name="capacity">The initial capacity of the collection to create.</param>
    /// <returns>A builder.</returns>
    internal static Builder CreateBuilder(int capacity = 0) => new(capacity);

    /// <summary>
    /// Creates a collection with the specified collection as its initial contents that can be mutated and then converted to an immutable dictionary.
    /// </summary>
    /// <param name="dictionary">
    /// The initial contents of the collection.
    /// </param>
    /// <returns>
    /// A builder.
    /// </returns>
    internal static Builder CreateBuilder(IReadOnlyDictionary<TKey, TValue> dictionary) => new(dictionary);

    /// <summary>
    /// Creates a collection with the specified key comparer that can be mutated and then converted to an immutable dictionary.
    /// </summary>
    /// <param name="comparer">
    /// The key comparer to use when comparing keys for equality. If null is provided, the default comparer will be used.
    /// </param>
    /// <returns>
    /// A builder.
    /// </returns>
    internal static Builder CreateBuilder(IEqualityComparer<TKey> comparer) => new(comparer);

    /// <summary>
    /// Creates a collection with the specified capacity and key comparer.
    /// </summary>
    /// <param name="capacity">
    /// The initial capacity of the collection to create.
    /// </param>
    /// <param name="comparer">
    /// The key comparer to use when comparing keys for equality. If null is provided, the default comparer will be used.
    /// </param>
    /// <returns>
    /// A builder.
    /// </returns>
    internal static Builder CreateBuilder(int capacity, IEqualityComparer<TKey> comparer) => new(capacity, comparer);

    /// <summary>
    /// Creates a collection with the specified capacity that can be mutated and then converted to an immutable dictionary.
    /// </summary>
    /// <param name="dictionary">
    /// The initial contents of the collection.
    /// </param>
    /// <param name="comparer">
    /// The key comparer to use when comparing keys for equality. If null is provided, the default comparer will be used.
    /// </param>
    /// <returns>
    /// A builder.
    /// </returns>
    internal static Builder CreateBuilder(IReadOnlyDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer) => new(dictionary, comparer);
    
    /// <summary>
    /// Projects each element of a sequence into a new form.
    /// </summary>
    /// <typeparam name="TResult">
    /// The type of the value returned by <paramref name="selector" />.
    /// </typeparam>
    /// <param name="selector">
    /// A transform function to apply to each element.
    /// </param>
    /// <returns>
    /// An <see cref="StructEnumerable{T,TEnumerator}" /> whose generic type parameter is <see cref="SelectEnumerator{TSource,TResult,TEnumerator}" /> whose elements are the result of invoking the transform function on each element of source.
    /// </returns>
    public StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, Dictionary<TKey, TValue>.Enumerator>> Select<TResult>(Func<KeyValuePair<TKey, TValue>, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
        // The Dictionary enumerator is taken now and the selector runs lazily per element. Nothing
        // is projected until the returned enumerable is iterated.
        return new(new SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, Dictionary<TKey, TValue>.Enumerator>(_dictionary.GetEnumerator(), selector));
    }

    /// <summary>
    /// Filters a sequence of values based on a predicate.
    /// </summary>
    /// <param name="predicate">
    /// A function to test each element for a condition.
    /// </param>
    /// <returns>
    /// An <see cref="StructEnumerable{KeyValuePair{TKey,TValue},WhereEnumerator{TSource,TEnumerator}}" /> whose generic type parameter is <see cref="WhereEnumerator{TSource,TEnumerator}" /> whose elements from input that satisfy the condition.
    /// </returns>
    public StructEnumerable<KeyValuePair<TKey, TValue>, WhereEnumerator<KeyValuePair<TKey, TValue>, Dictionary<TKey, TValue>.Enumerator>> Where(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        // The predicate is not called here. It runs only as the returned enumerable is iterated.
        return new(new WhereEnumerator<KeyValuePair<TKey, TValue>, Dictionary<TKey, TValue>.Enumerator>(_dictionary.GetEnumerator(), predicate));
    }

    /// <summary>
    /// Determines whether the dictionary contains the specified key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the dictionary.
    /// </param>
    /// <returns>
    /// true if the dictionary contains an element that has the specified key; otherwise, false.
    /// </returns>
    public bool ContainsKey(TKey key)
    {
        // Null keys are rejected through Guard, so the error names the parameter from this layer
        // rather than from Dictionary.
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        return _dictionary.ContainsKey(key);
    }

    /// <summary>
    /// Determines the maximum value in a sequence obtained by invoking a projection function on each element of the input sequence.
    /// </summary>
    /// <param name="selector">
    /// A projection function to apply to each element.
    /// </param>
    /// <returns>
    /// Maximum value.
    /// </returns>
    public int Max(Func<KeyValuePair<TKey, TValue>, int> selector) => EnumeratorHelper.Max(GetEnumerator(), selector);

    /// <summary>
    /// Returns the first element of a sequence.
    /// </summary>
    /// <exception cref="NoElementsException">
    /// The source sequence is empty.
    /// </exception>
    public KeyValuePair<TKey, TValue> First()
    {
        // TryGetFirst fails only when the dictionary has no pairs.
        if (!EnumeratorHelper.TryGetFirst(GetEnumerator(), out var source))
        {
            ThrowHelper.ThrowNoElementsException();
        }

        return source;
    }
    
    /// <summary>
    /// Returns the first element of a sequence, or a default value if the sequence contains no elements.
    /// </summary>
    public KeyValuePair<TKey, TValue> FirstOrDefault()
    {
        // On an empty dictionary this returns default(KeyValuePair), a default key with a default
        // value. For value-type keys such as int, that is indistinguishable from a real pair keyed
        // 0 whose value is also default.
        EnumeratorHelper.TryGetFirst(GetEnumerator(), out var source);
        return source;
    }
    
    /// <summary>
    /// Returns the first element in a sequence that satisfies a specified condition.
    /// </summary>
    /// <param name="predicate">
    /// A function to test each element for a condition.
    /// </param>
    /// <exception cref="NoElementsException">
    /// The source sequence is empty.
    /// </exception>
    /// <exception cref="NoMatchException">
    /// No element satisfies the condition in <paramref name="predicate" />.
    /// </exception>
    public KeyValuePair<TKey, TValue> First(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // Both the empty case and the no-match case end here and throw NoMatchException.
        if (!EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out var source))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return source;
    }
    
    /// <summary>
    /// Returns the first element of a sequence that satisfies a specified condition or a default value if no such element is found.
    /// </summary>
    /// <param name="predicate">
    /// A function to test each element for a condition.
    /// </param>
    public KeyValuePair<TKey, TValue> FirstOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // If no pair matches, or the dictionary is empty, the result is default(KeyValuePair).
        EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out var source);
        return source;
    }
    
    /// <summary>
    /// Returns the last element of a sequence.
    /// </summary>
    /// <exception cref="NoElementsException">
    /// The source sequence is empty.
    /// </exception>
    public KeyValuePair<TKey, TValue> Last()
    {
        // "Last" follows Dictionary enumeration order, not any key order. After removals and
        // re-adds, that order need not match insertion order.
        if (!EnumeratorHelper.TryGetLast(GetEnumerator(), out var source))
        {
            ThrowHelper.ThrowNoElementsException();
        }

        return source;
    }
    
    /// <summary>
    /// Returns the last element of a sequence, or a default value if the sequence contains no elements.
    /// </summary>
    public KeyValuePair<TKey, TValue> LastOrDefault()
    {
        EnumeratorHelper.TryGetLast(GetEnumerator(), out var source);
        return source;
    }
    
    /// <summary>
    /// Determines whether all elements of a dictionary satisfy a condition.
    /// </summary>
    /// <param name="predicate">
    /// A function to test each element for a condition.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if every element of the source sequence passes the test in the specified predicate, or if the sequence is empty; otherwise, <see langword="false" />.
    /// </returns>
    public bool All(Predicate<KeyValuePair<TKey, TValue>> predicate) => EnumeratorHelper.All(GetEnumerator(), predicate);

    /// <summary>
    /// Returns the only element of a sequence.
    /// </summary>
    /// <exception cref="NoElementsException">
    /// The source sequence is empty.
    /// </exception>
    /// <exception cref="MoreThanOneElementException">
    /// The input sequence contains more than one element.
    /// </exception>
    public KeyValuePair<TKey, TValue> Single()
    {
        // Counting first settles the empty case and the more-than-one case in O(1), without
        // enumerating.
        var count = _dictionary.Count;
        if (count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        if (count > 1)
        {
            ThrowHelper.ThrowMoreThanOneElementException();
        }

        using var enumerator = GetEnumerator();
        // Count is exactly 1 here, so MoveNext always succeeds and its result is not checked.
        enumerator.MoveNext();

        return enumerator.Current;
    }

    /// <summary>
    /// Returns the only element of a sequence, or a default value if the sequence is empty.
    /// <para>
    /// This method throws an exception if there is more than one element in the sequence.
    /// </para>
    /// </summary>
    /// <exception cref="MoreThanOneElementException">
    /// The input sequence contains more than one element.
    /// </exception>
    public KeyValuePair<TKey, TValue> SingleOrDefault()
    {
        // An empty dictionary returns default(KeyValuePair) here. A count of 2 or more still
        // throws, so "OrDefault" covers only the empty case.
        var count = _dictionary.Count;
        if (count == 0)
        {
            return default;
        }

        if (count > 1)
        {
            ThrowHelper.ThrowMoreThanOneElementException();
        }

        using var enumerator = GetEnumerator();
        // Count is exactly 1 here, so the single MoveNext always lands on the only pair.
        enumerator.MoveNext();

        return enumerator.Current;
    }
    
    /// <summary>
    /// Returns the only element of a sequence that satisfies a specified condition.
    /// </summary>
    /// <param name="predicate">
    /// A function to test an element for a condition.
    /// </param>
    /// <exception cref="NoElementsException">
    /// The source sequence is empty.
    /// </exception>
    /// <exception cref="NoMatchException">
    /// No element satisfies the condition in <paramref name="predicate" />.
    /// </exception>
    /// <exception cref="MoreThanOneElementException">
    /// More than one element satisfies the condition in <paramref name="predicate" />.
    /// </exception>
    public KeyValuePair<TKey, TValue> Single(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // This check runs before the predicate is tried, so an empty dictionary reports
        // NoElements, while a non-empty one with no match reports NoMatch.
        if (_dictionary.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        if (!EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out var source))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return source;
    }
    
    /// <summary>
    /// Returns the only element of a sequence that satisfies a specified condition or a default value if no such element exists.
    /// <para>
    /// This method throws an exception if more than one element satisfies the condition.
    /// </para>
    /// </summary>
    /// <param name="predicate">
    /// A function to test an element for a condition.
    /// </param>
    /// <exception cref="MoreThanOneElementException">
    /// More than one element satisfies the condition in <paramref name="predicate" />.
    /// </exception>
    public KeyValuePair<TKey, TValue> SingleOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // The return value is ignored. With no match the out value stays default(KeyValuePair).
        EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out var source);
        return source;
    }
    
    /// <summary>
    /// Determines whether the dictionary contains any elements.
    /// </summary>
    public bool Any() => _dictionary.Count > 0;

    /// <summary>
    /// Determines whether a dictionary contains any elements that satisfy a condition.
    /// </summary>
    /// <param name="predicate">
    /// A function to test each element for a condition.
    /// </param>
    public bool Any(Predicate<KeyValuePair<TKey, TValue>> predicate) =>
        EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);

    /// <summary>
    /// Wraps this immutable collection in a wrapper so that collections that require the non-immutable interface can take advantage of this immutable collection.
    /// </summary>
    /// <returns>
    /// An instance of <see cref="IReadOnlyDictionary{TKey,TValue}" /> that is backed by this instance. This is an O(1) operation.
    /// </returns>
    public IReadOnlyDictionary<TKey, TValue> AsReadOnly() => _dictionary;

    /// <summary>
    /// Returns an <see cref="IEnumerable{T}" /> that can iterate over a dictionary.
    /// </summary>
    public IEnumerable<KeyValuePair<TKey, TValue>> AsEnumerable() => _dictionary;

    /// <summary>
    /// Returns an enumerator that iterates through the dictionary.
    /// </summary>
    public Enumerator GetEnumerator() => new(_dictionary.GetEnumerator());

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the dictionary.
    /// </param>
    /// <param name="value">
    /// When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <paramref name="value" /> parameter.
    /// This parameter is passed uninitialized.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if the dictionary contains an element that has the specified key; otherwise, <see langword="false" />.
    /// </returns>
    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        return _dictionary.TryGetValue(key, out value);
    }

    /// <summary>
    /// Determines whether two sequences are equal by comparing the key/value pairs.
    /// </summary>
    /// <param name="other">
    /// An immutable dictionary to compare to this instance.
    /// </param>
    /// <param name="comparer">
    /// An implementation of the <see cref="IEqualityComparer{T}" /> generic interface to use to compare values for equality.
    /// Can be null in which case the default <see cref="EqualityComparer{T}.Default" /> is used for the type of the values in the dictionary.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if each pair of elements in <paramref name="other" /> are equal to each other and in the same order; otherwise, <see langword="false" />.
    /// </returns>
    public bool SequenceEqual(ConstantDictionary<TKey, TValue> other, IEqualityComparer<KeyValuePair<TKey, TValue>> comparer = null)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(other.IsValid, nameof(other));
        // The comparison walks both dictionaries in enumeration order. For example, {a:1, b:2} and
        // {b:2, a:1} built in different insertion orders can compare unequal. A null comparer
        // falls back to the default KeyValuePair equality.
        return Enumerable.SequenceEqual(_dictionary, other._dictionary, comparer);
    }

    /// <summary>
    /// See <see cref="System.Object.Equals(object)" /> and <see cref="IEquatable{T}.Equals(T)" />.
    /// <para>
    /// Checks whether <paramref name="other" /> is the same <see cref="ConstantDictionary{TKey,TValue}" /> instance as this <see cref="ConstantDictionary{TKey,TValue}" />.
    /// <para>Returns <see langword="true" /> if <paramref name="other" /> is the same <see cref="ConstantDictionary{TKey,TValue}" /> instance as this <see cref="ConstantDictionary{TKey,TValue}" />; otherwise, <see langword="false" />.</para>
    /// </para>
    /// </summary>
    /// <param name="other">Another <see cref="ConstantDictionary{TKey,TValue}" /> to compare against.</param>
    public bool Equals(ConstantDictionary<TKey, TValue> other) => ReferenceEquals(_dictionary, other._dictionary);

    /// <summary>
    /// See <see cref="System.Object.Equals(object)" /> and <see cref="IEquatable{T}.Equals(T)" />.
    /// <para>
    /// Checks whether <paramref name="obj" /> is the same <see cref="ConstantDictionary{TKey,TValue}" /> instance as this <see cref="ConstantDictionary{TKey,TValue}" />.
    /// <para>Returns <see langword="true" /> if <paramref name="obj" /> is the same <see cref="ConstantDictionary{TKey,TValue}" /> instance as this <see cref="ConstantDictionary{TKey,TValue}" />; otherwise, <see langword="false" />.</para>
    /// </para>
    /// </summary>
    /// <param name="obj">An <see cref="object" /> to compare with this <see cref="ConstantDictionary{TKey,TValue}" />.</param>
    public override bool Equals(object obj) => obj is ConstantDictionary<TKey, TValue> array && ReferenceEquals(array._dictionary, _dictionary);

    /// <summary>
    /// See the <see cref="IEquatable{T}.Equals(T)" /> method.
    /// <para>
    /// Serves as a hash function for a particular type.
    /// </para>
    /// </summary>
    public override int GetHashCode() => _dictionary.GetHashCode();

    /// <summary>
    /// Converts an immutable dictionary to an array.
    /// </summary>
    /// <returns>
    /// A new array containing the elements of the dictionary.
    /// </returns>
    public KeyValuePair<TKey, TValue>[] ToArray() => _dictionary.ToArray();

    /// <summary>
    /// Copies the elements of the dictionary to a new <see cref="Dictionary{TKey,TValue}" />.
    /// </summary>
    /// <returns>
    /// A new <see cref="Dictionary{TKey,TValue}" />.
    /// </returns>
    public Dictionary<TKey, TValue> ToDictionary() => new(_dictionary);

    /// <summary>
    /// Creates a new immutable dictionary and populates it with the items and contents of this collection's items.
    /// </summary>
    /// <typeparam name="TKeyTo">The type of the keys in the new dictionary.</typeparam>
    /// <typeparam name="TValueTo">The type of the values in the new dictionary.</typeparam>
    /// <param name="keySelector">
    /// A transform function to produce a result key for each element.
    /// </param>
    /// <param name="valueSelector">
    /// A transform function to produce a result value for each element.
    /// </param>
    /// <returns>
    /// A new <see cref="Dictionary{TKeyTo,TValueTo}" /> that contains the keys and values resulting from calling <paramref name="keySelector" /> and <paramref name="valueSelector" /> for each element.
    /// </returns>
    public Dictionary<TKeyTo, TValueTo> ToDictionary<TKeyTo, TValueTo>(Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
        Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

        // The result is presized to the source count. If two source pairs project to the same new
        // key, Dictionary.Add throws, and no dictionary is returned.
        var dictionary = new Dictionary<TKeyTo, TValueTo>(_dictionary.Count);
        foreach (var pair in _dictionary)
        {
            dictionary.Add(keySelector(pair), valueSelector(pair));
        }

        return dictionary;
    }

    /// <summary>
    /// Builder is a mutable struct, but copies share one Dictionary. MoveToConstant nulls only the
    /// field of the copy it is called on. Other copies still write into the dictionary that the
    /// constant now wraps, so keep exactly one copy and pass it by ref.
    /// </summary>
    public struct Builder
    {
        private Dictionary<TKey, TValue> _dictionary;
  
        /// <summary>
        /// Capacity 0 is the default. Dictionary rejects negative values.
        /// </summary>
        internal Builder(int capacity) => _dictionary = new(capacity);

        internal Builder(IReadOnlyDictionary<TKey, TValue> dictionary)
        {
            Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));
            // The source pairs are copied, so later changes to the source do not reach the
            // builder.
            _dictionary = new(dictionary);
        }

        internal Builder(IEqualityComparer<TKey> comparer) => _dictionary = new(comparer);

        internal Builder(int capacity, IEqualityComparer<TKey> comparer) => _dictionary = new(capacity, comparer);

        internal Builder(IReadOnlyDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));
            // A null comparer gives the default key equality comparer.
            _dictionary = new(dictionary, comparer);
        }

        /// <summary>
        /// Gets the number of key/value pairs contained in the builder.
        /// </summary>
        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _dictionary.Count;
            }
        }

        /// <summary>
        /// Gets the capacity for the builder.
        /// </summary>
        public int Capacity
        {
            get
            {
                ThrowIfAlreadyMoved();

                // Dictionary exposes no Capacity property. EnsureCapacity(0) never grows the
                // storage and returns the current capacity.
                return _dictionary.EnsureCapacity(0);
            }
        }

        /// <summary>
        /// Gets a collection containing the keys in the <see cref="Builder" />.
        /// </summary>
        /// <returns>
        /// A <see cref="Dictionary{TKey,TValue}.KeyCollection" /> containing the keys in the <see cref="Builder" />.
        /// </returns>
        public Dictionary<TKey, TValue>.KeyCollection Keys
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _dictionary.Keys;
            }
        }

        /// <summary>
        /// Gets a collection containing the values in the <see cref="Builder" />.
        /// </summary>
        /// <returns>
        /// A <see cref="Dictionary{TKey,TValue}.ValueCollection" /> containing the values in the <see cref="Builder" />.
        /// </returns>
        public Dictionary<TKey, TValue>.ValueCollection Values
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _dictionary.Values;
            }
        }

        /// <summary>
        /// Gets the comparer that is used to determine equality of keys for the dictionary.
        /// </summary>
        public IEqualityComparer<TKey> Comparer
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _dictionary.Comparer;
            }
        }

        /// <summary>
        /// Gets or sets the <typeparamref name="TValue" /> with the specified key.
        /// </summary>
        /// <param name="key">
        /// The key of the element to get or set.
        /// </param>
        /// <returns>
        /// The element with the specified key.
        /// </returns>
        public TValue this[TKey key]
        {
            get
            {
                // The null-key guard runs before the moved check, so a null key reports an
                // argument error even on a moved builder.
                Guard.ThrowIf.Argument.IsNull(key, nameof(key));
                ThrowIfAlreadyMoved();

                return _dictionary[key];
            }

            set
            {
                Guard.ThrowIf.Argument.IsNull(key, nameof(key));
                ThrowIfAlreadyMoved();

                // The setter overwrites an existing key's value, unlike Add, which throws on a
                // duplicate key.
                _dictionary[key] = value;
            }
        }

        /// <summary>
        /// Removes all keys and values from the <see cref="Builder" />.
        /// </summary>
        public void Clear()
        {
            ThrowIfAlreadyMoved();

            _dictionary.Clear();
        }

        /// <summary>
        /// Adds the specified items to the <see cref="Builder" />.
        /// </summary>
        /// <param name="items">The items to add.</param>
        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));
            ThrowIfAlreadyMoved();

            // The concrete-type cases let foreach use the collections' struct enumerators instead
            // of going through the interface. In every branch a duplicate key throws partway, and
            // pairs added before it stay in the builder.
            switch (items)
            {
                case Dictionary<TKey, TValue> res:
                    foreach (var pair in res)
                    {
                        _dictionary.Add(pair.Key, pair.Value);
                    }

                    break;
                case ImmutableDictionary<TKey, TValue> res:
                    foreach (var pair in res)
                    {
                        _dictionary.Add(pair.Key, pair.Value);
                    }

                    break;
                default:
                    _dictionary.AddRange(items);
                    break;
            }
        }

        /// <summary>
        /// Adds the specified key and value to the <see cref="Builder" />.
        /// </summary>
        /// <param name="key">
        /// The key of the element to add.
        /// </param>
        /// <param name="value">
        /// The value of the element to add. The value can be null for reference types.
        /// </param>
        public void Add(TKey key, TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIfAlreadyMoved();

            // Dictionary.Add throws ArgumentException when the key is already present. Use TryAdd
            // or the indexer to avoid that.
            _dictionary.Add(key, value);
        }

        /// <summary>
        /// Determines whether the <see cref="Builder" /> contains the specified key.
        /// </summary>
        /// <param name="key">
        /// The key to locate in the <see cref="Builder" />.
        /// </param>
        public bool ContainsKey(TKey key)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIfAlreadyMoved();

            return _dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Removes the element with the specified key from the <see cref="Builder" />.
        /// </summary>
        /// <param name="key">
        /// The key of the element to remove.
        /// </param>
        /// <returns>
        /// <see langword="true" /> if an element was successfully found and removed; otherwise, false. This method returns <see langword="false" /> if <paramref name="key" /> is not found in the <see cref="Builder" />.
        /// </returns>
        public bool Remove(TKey key)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIfAlreadyMoved();

            return _dictionary.Remove(key);
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">
        /// The key to locate in the dictionary.
        /// </param>
        /// <param name="value">
        /// When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <paramref name="value" /> parameter.
        /// This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <see langword="true" /> if the dictionary contains an element that has the specified key; otherwise, <see langword="false" />.
        /// </returns>
        public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIfAlreadyMoved();

            return _dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Tries to add the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">
        /// The key of the element to add.
        /// </param>
        /// <param name="value">
        /// The value of the element to add. The value can be null for reference types.
        /// </param>
        /// <returns>
        /// <see langword="true" /> if the key/value pair was added to the dictionary successfully; false if the key already exists.
        /// </returns>
        public bool TryAdd(TKey key, TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIfAlreadyMoved();

            return _dictionary.TryAdd(key, value);
        }

        /// <summary>
        /// Gets the value associated with the specified key if it is present, otherwise, generates one using the specified function and associates it with the key, and returns the generated value.
        /// </summary>
        /// <param name="key">
        /// The key to lookup.
        /// </param>
        /// <param name="generate">
        /// Function used to generate the value associated with the specified key. This parameter is only called if there isn't already a value associated with the specified key.
        /// </param>
        /// <returns>
        /// The existing or generated value.
        /// </returns>
        public TValue GetOrAdd(TKey key, Func<TValue> generate)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIfAlreadyMoved();

            return _dictionary.GetOrAdd(key, generate);
        }

        /// <summary>
        /// Sets the capacity of this dictionary to what it would be if it had been originally initialized with all its entries.
        /// <para>This method can be used to minimize a dictionary's memory overhead once it is known that no new elements will be added to the same instance of the dictionary.</para>
        /// </summary>
        public void TrimExcess()
        {
            ThrowIfAlreadyMoved();

            // Capacity shrinks to what the current Count needs. This is useful just before
            // MoveToConstant, because the constant wraps this same storage.
            _dictionary.TrimExcess();
        }

        /// <summary>
        /// Creates an immutable dictionary based on the contents of this instance.
        /// </summary>
        /// <returns>
        /// An immutable dictionary containing the elements that have been added to the <see cref="Builder" /> instance.
        /// </returns>
        /// <exception cref="ResultAlreadyBuiltException">
        /// The result has been already built.
        /// </exception>
        public ConstantDictionary<TKey, TValue> MoveToConstant()
        {
            ThrowIfAlreadyMoved();

            // The order matters. The reference is taken, the field is nulled, and only then is the
            // dictionary wrapped. After this, every member of this copy fails in
            // ThrowIfAlreadyMoved. No contents are copied, so the hand-over is O(1).
            var dictionary = _dictionary;
            _dictionary = null;
            return new(dictionary);
        }
        
        /// <summary>
        /// MemberNotNull lets callers use _dictionary without null warnings after this call. That
        /// holds only because ResultAlreadyBuilt throws whenever the field is null.
        /// </summary>
        [MemberNotNull(nameof(_dictionary))]
        internal void ThrowIfAlreadyMoved()
        {
            if (_dictionary == null)
            {
                ThrowExceptionHelper.ResultAlreadyBuilt();
            }
        }
    }

    /// <summary>
    /// This is a struct wrapper over Dictionary's enumerator, so GetEnumerator and the helpers that
    /// take it enumerate without allocating an enumerator object.
    /// </summary>
    public struct Enumerator : IEnumerator<KeyValuePair<TKey, TValue>>
    {
        private Dictionary<TKey, TValue>.Enumerator _enumerator;

        internal Enumerator(Dictionary<TKey, TValue>.Enumerator enumerator) => _enumerator = enumerator;

        /// <summary>
        /// Gets the element at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        object IEnumerator.Current => Current;

        /// <summary>
        /// Gets the element at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public KeyValuePair<TKey, TValue> Current => _enumerator.Current;

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first item in the collection.
        /// </summary>
        public void Reset() => EnumeratorHelper.Reset(ref _enumerator);

        /// <summary>
        /// Advances the enumerator to the next item in the collection.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the enumerator was successfully advanced to the next item; <see langword="false" /> if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext() => _enumerator.MoveNext();

        /// <inheritdoc />
        public void Dispose() => _enumerator.Dispose();
    }
}
