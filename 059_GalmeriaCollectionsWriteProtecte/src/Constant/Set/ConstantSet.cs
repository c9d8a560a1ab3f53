/*
 * Wraps a HashSet in a value type that offers only queries. The set is filled through the nested
 * Builder and then handed over by MoveToConstant, which clears the builder's own reference. A
 * default instance holds a null set. IsValid and IsValidAndNotEmpty can be read safely on it, but
 * most other members dereference the set and throw NullReferenceException. First, Single and Any
 * run over the struct Enumerator through EnumeratorHelper, while Select and Where return lazy
 * struct enumerables over the HashSet enumerator. Equality compares the identity of the wrapped
 * set, not its contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.Extensions;
using Guard;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;

namespace Galmeria.Collections.WriteProtected.Constant.Set
{
	[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
	public readonly struct ConstantSet<T> : IEquatable<ConstantSet<T>>
	{
		/// <summary>
		/// Every use of Empty wraps one shared HashSet, so Empty equals itself, but an empty set
		/// built separately is not equal to it.
		/// </summary>
		public static readonly ConstantSet<T> Empty = new(new HashSet<T>());

		readonly HashSet<T> _set;

		ConstantSet(HashSet<T> set) => _set = set;
		
		
		
		/// <summary>
		/// False for default(ConstantSet&lt;T&gt;), whose set was never assigned.
		/// </summary>
		public bool IsValid => _set is not null;
		
		/// <summary>
		/// Reads Count directly, so it throws on a default instance; check IsValid first.
		/// </summary>
		public bool IsEmpty => _set.Count == 0;
		
		/// <summary>
		/// The null-conditional makes a null set compare as false instead of throwing, so a default
		/// instance reports false.
		/// </summary>
		public bool IsValidAndNotEmpty => _set?.Count > 0;

		
		
		public int Count => _set.Count;

		public IEqualityComparer<T> Comparer => _set.Comparer;

		
		
		/// <summary>
		/// The guard throws for a default instance before the wrapped set is passed to
		/// ReadOnlySet's constructor.
		/// </summary>
		public static implicit operator ReadOnlySet<T>(ConstantSet<T> set)
		{
			ThrowIf.Argument.IsStructNotInitialized(set.IsValid, nameof(set));
			
			
			return new ReadOnlySet<T>(set._set);
		}

		
		/// <summary>
		/// Internal, so only code in this assembly can start building a ConstantSet.
		/// </summary>
		internal static Builder CreateBuilder(int capacity = 0) => new(capacity);
		internal static Builder CreateBuilder(IEnumerable<T> items) => new(items);
		
		internal static Builder CreateBuilder(IEqualityComparer<T> comparer) => new(comparer);
		internal static Builder CreateBuilder(int capacity, IEqualityComparer<T> comparer) => new(capacity, comparer);
		internal static Builder CreateBuilder(IEnumerable<T> items, IEqualityComparer<T> comparer) => new(items, comparer);
		
		/// <summary>
		/// Nothing runs until the result is enumerated; the selector is then applied to each
		/// element in the HashSet's enumeration order.
		/// </summary>
		public StructEnumerable<TResult, SelectEnumerator<T, TResult, HashSet<T>.Enumerator>> Select<TResult>(Func<T, TResult> selector)
		{
			ThrowIf.Argument.IsNull(selector, nameof(selector));
			
			
			return new StructEnumerable<TResult, SelectEnumerator<T, TResult, HashSet<T>.Enumerator>>(new SelectEnumerator<T, TResult, HashSet<T>.Enumerator>(_set.GetEnumerator(), selector));
		}
		
		public StructEnumerable<T, WhereEnumerator<T, HashSet<T>.Enumerator>> Where(Predicate<T> predicate)
		{
			ThrowIf.Argument.IsNull(predicate, nameof(predicate));
			
			
			return new StructEnumerable<T, WhereEnumerator<T, HashSet<T>.Enumerator>>(new WhereEnumerator<T, HashSet<T>.Enumerator>(_set.GetEnumerator(), predicate));
		}

		
		public IReadOnlySet<T> AsReadOnly() => _set;
		
		public IEnumerable<T> AsEnumerable() => _set;

		
		public Enumerator GetEnumerator() => new(_set.GetEnumerator());
		
		
		/// <summary>
		/// The guard rejects a null item before the lookup, even though HashSet itself can store
		/// null.
		/// </summary>
		public bool Contains(T item)
		{
			ThrowIf.Argument.IsNull(item, nameof(item));

			
			return _set.Contains(item);
		}

		
		/// <summary>
		/// The relation is evaluated by the wrapped HashSet, using its comparer for membership
		/// while it enumerates other.
		/// </summary>
		public bool IsProperSubsetOf(IEnumerable<T> other)
		{
			ThrowIf.Argument.IsNull(other, nameof(other));
			
			
			return _set.IsProperSubsetOf(other);
		}

		public bool IsProperSupersetOf(IEnumerable<T> other)
		{
			ThrowIf.Argument.IsNull(other, nameof(other));
			
			
			return _set.IsProperSupersetOf(other);
		}

		public bool IsSubsetOf(IEnumerable<T> other)
		{
			ThrowIf.Argument.IsNull(other, nameof(other));
			
			
			return _set.IsSubsetOf(other);
		}

		public bool IsSupersetOf(IEnumerable<T> other)
		{
			ThrowIf.Argument.IsNull(other, nameof(other));
			
			
			return _set.IsSupersetOf(other);
		}

		public bool Overlaps(IEnumerable<T> other)
		{
			ThrowIf.Argument.IsNull(other, nameof(other));
			
			
			return _set.Overlaps(other);
		}

		public bool SetEquals(IEnumerable<T> other)
		{
			ThrowIf.Argument.IsNull(other, nameof(other));
			
			
			return _set.SetEquals(other);
		}

		/// <summary>
		/// Rejects a default other before comparing contents, which is unlike Equals, where two
		/// default instances are equal.
		/// </summary>
		public bool SetEquals(ConstantSet<T> other)
		{
			ThrowIf.Argument.IsStructNotInitialized(other.IsValid, nameof(other));
			
			
			return _set.SetEquals(other._set);
		}

		
		/// <summary>
		/// HashSet order is unspecified, so "first" is whichever element the enumerator yields
		/// first.
		/// </summary>
		public T First()
		{
			if (!EnumeratorHelper.TryGetFirst(GetEnumerator(), out var item))
			{
				ThrowHelper.ThrowNoElementsException();
			}


			return item;
		}

		public T FirstOrDefault()
		{
			EnumeratorHelper.TryGetFirst(GetEnumerator(), out var item);

			
			return item;
		}
		
		
		public T First(Predicate<T> predicate)
		{
			if (!EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out var item))
			{
				ThrowHelper.ThrowNoMatchException();
			}


			return item;
		}

		public T FirstOrDefault(Predicate<T> predicate)
		{
			EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out var item);

			
			return item;
		}
		
		
		public bool All(Predicate<T> predicate)
		{
			return EnumeratorHelper.All(GetEnumerator(), predicate);
		}


		/// <summary>
		/// Count is checked before any enumeration: 0 throws the no-elements exception and 2 or
		/// more throws the more-than-one exception.
		/// </summary>
		public T Single()
		{
			var itemsCount = _set.Count;
			if (itemsCount != 1)
			{
				if (itemsCount == 0)
				{
					ThrowHelper.ThrowNoElementsException();
				}
				else
				{
					ThrowHelper.ThrowMoreThanOneElementException();
				}
			}

			using var enumerator = GetEnumerator();

			// Count is exactly 1 here, so this MoveNext reaches the element and its result need
			// not be checked.
			enumerator.MoveNext();

			return enumerator.Current;
		}
		
		/// <summary>
		/// Unlike Single, an empty set returns default(T), while two or more elements still throw.
		/// </summary>
		public T SingleOrDefault()
		{
			var itemsCount = _set.Count;
			if (itemsCount != 1)
			{
				if (itemsCount == 0)
				{
					return default;
				}

				ThrowHelper.ThrowMoreThanOneElementException();
			}

			using var enumerator = GetEnumerator();

			enumerator.MoveNext();

			return enumerator.Current;
		}

		
		/// <summary>
		/// An empty set reports no elements, which is distinct from the no-match exception thrown
		/// when TryGetSingle fails on a non-empty set.
		/// </summary>
		public T Single(Predicate<T> predicate)
		{
			if (_set.Count == 0)
			{
				ThrowHelper.ThrowNoElementsException();
			}

			if (!EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out var item))
			{
				ThrowHelper.ThrowNoMatchException();
			}


			return item;
		}

		public T SingleOrDefault(Predicate<T> predicate)
		{
			EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out var item);

			
			return item;
		}

		
		/// <summary>
		/// Answered from Count, without enumerating.
		/// </summary>
		public bool Any() => _set.Count > 0;

		public bool Any(Predicate<T> predicate) => EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);

		
		/// <summary>
		/// Identity comparison: two sets built separately with the same elements are unequal, so
		/// use SetEquals to compare contents.
		/// </summary>
		public bool Equals(ConstantSet<T> other) => ReferenceEquals(_set, other._set);
		
		public override bool Equals(object obj) => obj is ConstantSet<T> item && ReferenceEquals(item._set, _set);

		/// <summary>
		/// HashSet does not override GetHashCode, so this is the object's identity hash, consistent
		/// with Equals.
		/// </summary>
		public override int GetHashCode() => _set.GetHashCode();

		
		public T[] ToArray() => _set.ToArray();

		/// <summary>
		/// The array is sized from Count and filled by a running index; for 3 elements the selector
		/// results land at 0, 1 and 2.
		/// </summary>
		public TElement[] ToArray<TElement>(Func<T, TElement> elementSelector)
		{
			ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));
			
			
			var itemsCount = _set.Count;
			var outputArray = new TElement[itemsCount];

			var index = 0;
			foreach (var item in _set)
			{
				outputArray[index++] = elementSelector(item);
			}
			
			
			return outputArray;
		}
		
		
		public List<T> ToList() => _set.ToList();

		/// <summary>
		/// The capacity is preset to Count, so adding the projections never grows the list.
		/// </summary>
		public List<TElement> ToList<TElement>(Func<T, TElement> elementSelector)
		{
			ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));
			
			
			var itemsCount = _set.Count;
			var outputList = new List<TElement>(itemsCount);

			foreach (var item in _set)
			{
				outputList.Add(elementSelector(item));
			}
			
			
			return outputList;
		}
		
		
		public HashSet<T> ToHashSet() => new(_set);

		/// <summary>
		/// The result uses the default comparer for TElement, and projections that compare equal
		/// collapse, so the result can be smaller than Count.
		/// </summary>
		public HashSet<TElement> ToHashSet<TElement>(Func<T, TElement> elementSelector)
		{
			ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));
			
			
			var itemsCount = _set.Count;
			var outputHashSet = new HashSet<TElement>(itemsCount);

			foreach (var item in _set)
			{
				outputHashSet.Add(elementSelector(item));
			}
			
			
			return outputHashSet;
		}
		
		
		/// <summary>
		/// Each element is both its own value and the source of its key.
		/// </summary>
		public Dictionary<TKey, T> ToDictionary<TKey>(Func<T, TKey> keySelector) where TKey : notnull
			=> ToDictionary(keySelector, value => value);
		
		/// <summary>
		/// Dictionary.Add throws ArgumentException when two elements produce the same key.
		/// </summary>
		public Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
			where TKey : notnull
		{
			ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
			ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));
			
			
			var itemsCount = _set.Count;
			var outputDict = new Dictionary<TKey, TValue>(itemsCount);

			foreach (var item in _set)
			{
				outputDict.Add(keySelector(item), valueSelector(item));
			}
			
			
			return outputDict;
		}
		
		
		/// <summary>
		/// The wrapped enumerator is a mutable struct held in a non-readonly field, so MoveNext
		/// advances this stored copy.
		/// </summary>
		public struct Enumerator : IEnumerator<T>
		{
			private HashSet<T>.Enumerator _enumerator;
			
			object IEnumerator.Current => Current;
			
			public T Current => _enumerator.Current;
			
			internal Enumerator(HashSet<T>.Enumerator enumerator) => _enumerator = enumerator;
			
			public void Reset() => EnumeratorHelper.Reset(ref _enumerator);
			
			public bool MoveNext() => _enumerator.MoveNext();
			
			public void Dispose() => _enumerator.Dispose();
		}
		
		/// <summary>
		/// A mutable struct around a HashSet whose field becomes null after MoveToConstant. Copies
		/// of a Builder refer to the same HashSet, but MoveToConstant clears only the field of the
		/// copy it runs on.
		/// </summary>
		public struct Builder
		{
			HashSet<T> _set;

			/// <summary>
			/// Used by TrimExcessIfNeeded as the allowed ratio of capacity to count.
			/// </summary>
			const int ShrinkThreshold = 3;

			internal Builder(int capacity) => _set = new HashSet<T>(capacity);
			
			/// <summary>
			/// Items are copied into a new HashSet, so duplicates collapse and later changes to
			/// items are not seen.
			/// </summary>
			internal Builder(IEnumerable<T> items)
			{
				ThrowIf.Argument.IsNull(items, nameof(items));
				
				_set = new HashSet<T>(items);
			}
			
			internal Builder(IEqualityComparer<T> comparer) => _set = new HashSet<T>(comparer);
			internal Builder(int capacity, IEqualityComparer<T> comparer) => _set = new HashSet<T>(capacity, comparer);

			internal Builder(IEnumerable<T> items, IEqualityComparer<T> comparer)
			{
				ThrowIf.Argument.IsNull(items, nameof(items));

				
				_set = new HashSet<T>(items, comparer);
			}
			
			
			
			public int Count
			{
				get
				{
					ThrowIfAlreadyMoved();
					
					
					return _set.Count;
				}
			}
			
			public int Capacity
			{
				get
				{
					ThrowIfAlreadyMoved();
					
					
					// EnsureCapacity(0) never grows the set and returns its current capacity.
					return _set.EnsureCapacity(0);
				}
			}
			
			public IEqualityComparer<T> Comparer
			{
				get
				{
					ThrowIfAlreadyMoved();

					
					return _set.Comparer;
				}
			}
			
			
			
			/// <summary>
			/// Returns false when an equal item is already present under the set's comparer.
			/// </summary>
			public bool Add(T item)
			{
				ThrowIf.Argument.IsNull(item, nameof(item));
				ThrowIfAlreadyMoved();

				
				return _set.Add(item);
			}

			public void AddRange(IEnumerable<T> items)
			{
				ThrowIf.Argument.IsNull(items, nameof(items));
				ThrowIfAlreadyMoved();
				
				
				// HashSet and ImmutableHashSet sources are enumerated through their own
				// enumerators; any other source goes to the AddRange extension.
				if (items is HashSet<T> hashSet)
				{
					foreach (var item in hashSet)
					{
						_set.Add(item);
					}
				}
				else if (items is ImmutableHashSet<T> immutableHashSet)
				{
					foreach (var item in immutableHashSet)
					{
						_set.Add(item);
					}
				}
				else
				{
					_set.AddRange(items);
				}
			}

			public void ExceptWith(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				_set.ExceptWith(other);
			}

			public void IntersectWith(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				_set.IntersectWith(other);
			}

			public bool IsProperSubsetOf(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				return _set.IsProperSubsetOf(other);
			}

			public bool IsProperSupersetOf(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				return _set.IsProperSupersetOf(other);
			}

			public bool IsSubsetOf(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				return _set.IsSubsetOf(other);
			}

			public bool IsSupersetOf(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				return _set.IsSupersetOf(other);
			}

			public bool Overlaps(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				return _set.Overlaps(other);
			}

			public bool SetEquals(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				return _set.SetEquals(other);
			}

			public void SymmetricExceptWith(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				_set.SymmetricExceptWith(other);
			}

			public void UnionWith(IEnumerable<T> other)
			{
				ThrowIf.Argument.IsNull(other, nameof(other));
				ThrowIfAlreadyMoved();


				_set.UnionWith(other);
			}
			
			
			
			public void Clear()
			{
				ThrowIfAlreadyMoved();

				
				_set.Clear();
			}
			
			
			
			public bool Contains(T item)
			{
				ThrowIf.Argument.IsNull(item, nameof(item));
				ThrowIfAlreadyMoved();

				
				return _set.Contains(item);
			}
			
			public bool Remove(T item)
			{
				ThrowIf.Argument.IsNull(item, nameof(item));
				ThrowIfAlreadyMoved();
				
				
				return _set.Remove(item);
			}
			
			public void TrimExcess()
			{
				ThrowIfAlreadyMoved();

				
				_set.TrimExcess();
			}



			/// <summary>
			/// Hands the HashSet to the new ConstantSet and nulls this builder's field, so a second
			/// call or any later member call on this builder throws.
			/// </summary>
			public ConstantSet<T> MoveToConstant()
			{
				ThrowIfAlreadyMoved();
				
				
				var hashSet = _set;
				_set = null;
				
				
				return new ConstantSet<T>(hashSet);
			}
			
			/// <summary>
			/// MemberNotNull tells the compiler that _set is non-null after a normal return, which
			/// holds because ResultAlreadyBuilt is reached only when _set is null.
			/// </summary>
			[MemberNotNull(nameof(_set))]
			internal void ThrowIfAlreadyMoved()
			{
				if (_set is null)
				{
					ThrowExceptionHelper.ResultAlreadyBuilt();
				}
			}

			/// <summary>
			/// Integer ratio of capacity to count; Count &gt; 0 keeps it from dividing by zero.
			/// With capacity 17 and count 4, 17/4 = 4 &gt; 3, so the set is trimmed; with capacity
			/// 15 and count 4, 15/4 = 3, so it is kept.
			/// </summary>
			internal void TrimExcessIfNeeded()
			{
				if (Count > 0 && Capacity / Count > ShrinkThreshold)
				{
					TrimExcess();
				}
			}
		}
	}
}
