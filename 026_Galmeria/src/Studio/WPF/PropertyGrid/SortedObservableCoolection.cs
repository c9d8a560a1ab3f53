using System;
using System.Collections.ObjectModel;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    /// <summary>
    ///   Коллекция, основанная на новой заменяющей модели ObservableCollection, с сохраниением сортировки.
    /// </summary>
    /// <typeparam name="T"> Тип класса, который будет храниться в коллекции. </typeparam>
    public class SortedObservableCoolection<T> : ObservableCollection<T>{
        private readonly Comparison<T> _comparer;

        public SortedObservableCoolection(Comparison<T> comparer){
            _comparer = comparer;
        }

        /// <summary>
        /// The requested index is ignored and the position comes from a binary search with the
        /// comparer. An item equal to an existing one goes in at that item's position. Example: 3
        /// into [1, 4, 7] lands at index 1.
        /// </summary>
        protected override void InsertItem(int index, T item){
            int lo = 0;
            int hi = Count - 1;

            while (lo <= hi){
                int i = (lo + hi)/2;
                int comparison = _comparer(item, this[i]);

                if (comparison == 0){
                    lo = i;
                    break;
                }

                if (comparison > 0){
                    lo = i + 1;
                } else{
                    hi = i - 1;
                }
            }
            base.InsertItem(lo, item);
        }
    }
}
