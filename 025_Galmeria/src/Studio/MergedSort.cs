/*
 * Stable top-down merge sort that returns a new sorted array and leaves the input unchanged. An
 * input shorter than two items is returned as the same instance.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Galmeria.Studio
{
    public class MergedSort
    {
        public static T[] MergeSort<T>(T[] array, Comparison<T> comparison)
        {
            if (array.Length < 2)
                return array;
            // For five items the halves hold 2 and 3.
            var firstPair = new T[array.Length/2];
            for (var i = 0; i < firstPair.Length; i++)
                firstPair[i] = array[i];
            var secondPair = new T[array.Length - firstPair.Length];
            for (var i = 0; i < secondPair.Length; i++)
                secondPair[i] = array[firstPair.Length + i];
            var mergedFirstPair = MergeSort(firstPair, comparison);
            var mergedSecondPair = MergeSort(secondPair, comparison);
            return MergeArrays(mergedFirstPair, mergedSecondPair, comparison);
        }

        private static T[] MergeArrays<T>(T[] array1, T[] array2, Comparison<T> comparison)
        {
            var arrayResult = new T[array1.Length + array2.Length];
            var index1 = 0;
            var index2 = 0;
            while (index1 + index2 < arrayResult.Length)
            {
                // Takes from the left half when the right half is used up or on a tie (comparison
                // <= 0), which keeps equal items in input order. Example: 1,4 and 2,3 merge to 1,
                // 2, 3, 4.
                if (index2 == array2.Length ||
                    index1 < array1.Length && comparison(array1[index1], array2[index2]) <= 0)
                {
                    arrayResult[index1 + index2] = array1[index1];
                    index1++;
                }
                else
                {
                    arrayResult[index1 + index2] = array2[index2];
                    index2++;
                }
            }
            return arrayResult;
        }
    }
}
