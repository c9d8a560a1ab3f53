/*
 * Adapts any IList so WPF can observe it: reads go straight to the wrapped list, and each change
 * made through this wrapper is passed to the list first and then announced through
 * CollectionChanged. Changes made to the wrapped list directly raise no event. A list call that
 * throws raises none either, since the event follows the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    public class NotifyCollectionChangedWrapper : INotifyCollectionChanged, IList
    {
        private IList _list;

        public IList List
        {
            get
            {
                return _list;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Public, so code that edits List directly can announce the change itself.
        /// </summary>
        public void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public NotifyCollectionChangedWrapper(IList list)
        {
            _list = list;
        }

        #region Implementation of IEnumerable

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
        #endregion

        #region Implementation of ICollection

        public void CopyTo(Array array, int index)
        {
            List.CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                return List.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return List.SyncRoot;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return List.IsSynchronized;
            }
        }
        #endregion

        #region Implementation of IList

        public int Add(object value)
        {
            var retVal = List.Add(value);

            // The event carries no index, so listeners receive -1 as the new starting index.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value));

            return retVal;
        }

        public bool Contains(object value)
        {
            return List.Contains(value);
        }

        public void Clear()
        {
            List.Clear();

            // Reset is used because the removed items are not listed; listeners have to read the
            // whole list again.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public int IndexOf(object value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, object value)
        {
            List.Insert(index, value);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value));
        }

        public void Remove(object value)
        {
            List.Remove(value);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, value));
        }

        public void RemoveAt(int index)
        {
            // The item is read before removal, because afterwards that index holds the next
            // element or is out of range; an invalid index throws here and no event is raised.
            var oldItem = List[index];

            List.RemoveAt(index);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldItem));
        }

        public object this[int index]
        {
            get
            {
                return List[index];
            }
            set
            {
                // The old value is captured first for the Replace event, which also carries the
                // index; setting index 2 from x to y reports new y and old x at position 2.
                var oldValue = List[index];
                List[index] = value;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldValue, index));
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return List.IsReadOnly;
            }
        }

        public bool IsFixedSize
        {
            get
            {
                return List.IsFixedSize;
            }
        }
        #endregion
    }

}
