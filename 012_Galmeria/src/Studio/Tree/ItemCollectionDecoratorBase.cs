/*
 * Wraps another IItemCollection<T> and forwards every read and write to it, so subclasses can
 * change how the collection looks by overriding virtual members without copying its contents. The
 * inner list's CollectionChanged event is subscribed in the constructor and re-raised through the
 * virtual OnCollectionChanged, keeping the original sender. INotifyCollectionChanged and
 * INotifyPropertyChanged subscriptions are attached straight to the inner list, so those handlers
 * see its events directly and bypass any override. Setting by index through IList<T> is not
 * supported.
 */
namespace Galmeria.Studio.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Collections;
    using System.ComponentModel;

    public class ItemCollectionDecoratorBase<T> : IItemCollection<T> where T : class, IItem
    {
        /// <summary>
        /// The field is protected so subclasses can enumerate the raw inner items and bypass their
        /// own overridden enumerator.
        /// </summary>
        protected IItemCollection<T> _list;

        public ItemCollectionDecoratorBase(IItemCollection<T> list)
        {
            this._list = list;
            // Through this handler, the inner list keeps a reference to this decorator for as long
            // as the subscription lasts.
            this._list.CollectionChanged += new EventHandler<ItemCollectionChangeEventArgs>(this._list_CollectionChanged);
        }

        private void _list_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            // The sender is passed through unchanged, so handlers receive the inner list rather
            // than this decorator.
            this.OnCollectionChanged(sender, e);
        }

        public virtual T this[int index]
        {
            get
            {
                return this._list[index];
            }
        }

        public virtual T this[string name]
        {
            get
            {
                return this._list[name];
            }
        }

        public event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

        /// <summary>
        /// BeginUpdate and EndUpdate are forwarded as they are, so their pairing rules are those of
        /// the inner list.
        /// </summary>
        public void BeginUpdate()
        {
            this._list.BeginUpdate();
        }

        public void EndUpdate()
        {
            this._list.EndUpdate();
        }

        /// <summary>
        /// This is not virtual, and subclasses that override other members do not change it, so the
        /// predicate is tested against every inner item.
        /// </summary>
        public void Remove(Func<T, bool> predicate)
        {
            this._list.Remove(predicate);
        }

        protected virtual void OnCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(sender, e);
            }
        }

        public virtual void Add(T item)
        {
            this._list.Add(item);
        }

        /// <summary>
        /// This clears the whole inner list, including items a subclass might be hiding.
        /// </summary>
        public virtual void Clear()
        {
            this._list.Clear();
        }

        public virtual bool Contains(T item)
        {
            return this._list.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            this._list.CopyTo(array, arrayIndex);
        }

        public virtual int Count
        {
            get
            {
                return this._list.Count;
            }
        }

        public virtual bool IsReadOnly
        {
            get
            {
                return this._list.IsReadOnly;
            }
        }

        public virtual bool Remove(T item)
        {
            return this._list.Remove(item);
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            return this._list.GetEnumerator();
        }
        
        /// <summary>
        /// This goes through the virtual generic enumerator, so overrides apply to non-generic
        /// enumeration too.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (T item in this)
            {
                yield return item;
            }
        }

        /// <summary>
        /// IndexOf, Insert and RemoveAt use positions in the inner list.
        /// </summary>
        public virtual int IndexOf(T item)
        {
            return this._list.IndexOf(item);
        }

        public virtual void Insert(int index, T item)
        {
            this._list.Insert(index, item);
        }

        public virtual void RemoveAt(int index)
        {
            this._list.RemoveAt(index);
        }

        T IList<T>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The handler is attached to the inner list itself, so it gets every inner change,
        /// unaffected by OnCollectionChanged overrides, with the inner list as sender. Lock takes
        /// the cast result, so the inner list must implement INotifyCollectionChanged.
        /// </summary>
        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add
            {
                lock ((this._list as INotifyCollectionChanged))
                {
                    (this._list as INotifyCollectionChanged).CollectionChanged += value;
                }
            }
            remove
            {
                lock ((this._list as INotifyCollectionChanged))
                {
                    (this._list as INotifyCollectionChanged).CollectionChanged -= value;
                }
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // As with collection changes, property-change handlers live on the inner list and
                // see its sender.
                lock (this._list)
                {
                    this._list.PropertyChanged += value;
                }
            }
            remove
            {
                lock (this._list)
                {
                    this._list.PropertyChanged -= value;
                }
            }
        }
    }
}
