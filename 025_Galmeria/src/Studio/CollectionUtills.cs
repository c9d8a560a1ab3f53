/*
 * Stable sorting helpers for lists. The InsertionSort overloads copy the list into an array, sort
 * it with MergedSort and refill the list in the new order. InsertionSortOfDifferentTypes handles
 * mixed item types in three stages. It groups items by the type argument of their IComparable<>
 * interface and sorts each group through GenericCompare, called by reflection. It then appends the
 * items with only non-generic IComparable, sorted, and finally every other item in its original
 * order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Extensions;
using Guard;

// ReSharper disable once CheckNamespace
namespace Galmeria.Studio
{
    public static class CollectionUtills
    {
        public static void InsertionSort<T>(this IList<T> list)
        {
            list.InsertionSort(Comparer<T>.Default);
        }

        public static void InsertionSortOfDifferentTypes<T>(this List<T> list)
        {
            var dict = new Dictionary<Type, IList<T>>();
            var others = new List<T>();
            var nonImplemented = new List<T>();
            foreach (var item in list)
            {
                // GetInterface throws AmbiguousMatchException when a type implements more than one
                // IComparable<>, and a null item fails at GetType.
                var interfaceType = item.GetType().GetInterface("IComparable`1");
                if (interfaceType == null)
                {
                    if (item is IComparable)
                    {
                        nonImplemented.Add(item);
                    }
                    else
                    {
                        others.Add(item);
                    }
                    continue;
                }

                // Items are grouped by what they compare against rather than by their own type, so
                // a base type and its subclasses can share a group.
                var typeArgument = interfaceType.GetGenericArguments()[0];
                if (!dict.ContainsKey(typeArgument))
                {
                    dict.Add(typeArgument, new List<T>());
                }
                dict[typeArgument].Add(item);
            }
            // The list is cleared only after every item has been sorted into a bucket.
            list.Clear();
            var method = typeof (CollectionUtills).GetMethod("GenericCompare", BindingFlags.Static | BindingFlags.NonPublic);
            // Groups are appended in the dictionary's enumeration order; no order between groups
            // is applied.
            foreach (var pair in dict)
            {
                var invokeMethod = method?.MakeGenericMethod(pair.Key);
                Guard.ThrowIf.Variable.IsNull(invokeMethod, nameof(invokeMethod));
                // Every comparison is a reflection call, with both items boxed into an object
                // array.
                pair.Value.InsertionSort((a, b) => (int) invokeMethod.Invoke(null, new object[] {a, b}));
                list.AddRange(pair.Value);
            }

            nonImplemented.InsertionSort((a, b) => ((IComparable) a).CompareTo(b));
            list.AddRange(nonImplemented);

            // Items with no IComparable go last, unsorted, in their input order.
            list.AddRange(others);
        }

        /// <summary>
        /// Works for any IList by copying, and stays stable because MergedSort keeps equal items in
        /// input order.
        /// </summary>
        public static void InsertionSort<T>(this IList<T> list, Comparison<T> comparison)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));

            var array = new T[list.Count];
            for (var index = 0; index < list.Count; index++)
            {
                array[index] = list[index];
            }

            var mergedSort = MergedSort.MergeSort(array, comparison);

            list.Clear();
            for (var i = 0; i < mergedSort.Length; i++)
            {
                list.Add(mergedSort[i]);
            }
        }

        public static void InsertionSort<T>(this IList<T> list, IComparer<T> comparer)
        {
            list.InsertionSort(comparer.Compare);
        }

        /// <summary>
        /// Compares two items through the first one's IComparable&lt;T&gt; implementation.
        /// </summary>
        private static int GenericCompare<T>(object obj, object other)
        {
            // When other is not a T, default(T) is compared instead, which is null for reference
            // types.
            return ((IComparable<T>) obj).CompareTo(other is T ? (T) other : default(T));
        }
    }
}
