/*
 * Keeps an ObservableCollection ordered by a supplied Comparison. Add and Insert go through
 * InsertItem, which ignores the requested index and places the item by binary search. Sort
 * reorders the existing items in place through Move calls, so each step raises a change
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    public class SortedObservableCoolection<T> : ObservableCollection<T>
    {
        private readonly Comparison<T> _comparer;

        public SortedObservableCoolection(Comparison<T> comparer)
        {
            _comparer = comparer;
        }

        /// <summary>
        /// For example, inserting 4 into [1,3,5] goes mid=1 (3, go right), then mid=2 (5, go left),
        /// which ends at index 2. An equal item is placed at the index of the equal item it lands
        /// on.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            int firstIndex = 0;
            int lastIndex = Count - 1;

            while (firstIndex <= lastIndex)
            {
                int midIndex = (firstIndex + lastIndex) / 2;
                int compareResult = _comparer(item, this[midIndex]);
                if (compareResult == 0)
                {
                    firstIndex = midIndex;
                    break;
                }
                if (compareResult > 0)
                {
                    firstIndex = midIndex + 1;
                }
                else
                    lastIndex = midIndex - 1;
            }

            base.InsertItem(firstIndex, item);
        }

        /// <summary>
        /// Partitions around a middle pivot value. Each swap is done as two Moves: Move(j,i) brings
        /// item j to i, then Move(i+1,j) sends the former item i to j. Reading Items sees these
        /// moves.
        /// </summary>
        private void Quicksort(IList<T> elems, int left, int right)
        {
            int i = left;
            int j = right;
            T pivot = elems[(left + right) / 2];

            while (i <= j)
            {
                while (_comparer(elems[i], pivot) < 0)
                {
                    i++;
                }

                while (_comparer(elems[j], pivot) > 0)
                {
                    j--;
                }

                if (i <= j)
                {
                    if (i != j)
                    {
                        Move(j, i);
                        Move(i + 1, j);
                    }
                    i++;
                    j--;
                }
            }

            if (left < j)
            {
                Quicksort(elems, left, j);
            }
            if (i < right)
            {
                Quicksort(elems, i, right);
            }
        }

        /// <summary>
        /// The empty check keeps Quicksort from indexing an empty list.
        /// </summary>
        public void Sort()
        {
            if (Count > 0)
            {
                Quicksort(Items, 0, Count - 1);
            }
        }
    }
}
