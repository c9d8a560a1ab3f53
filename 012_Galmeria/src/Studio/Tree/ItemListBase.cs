/*
 * Wraps an ObservableCollection of items and reports changes through its own CollectionChanged
 * event, alongside the inner collection's notifications that it passes on to data-binding
 * listeners. Add, Insert, Remove and Clear change the inner collection first and then raise a
 * matching event. While a BeginUpdate/EndUpdate batch is open, they only record that something
 * changed, and the outermost EndUpdate raises a single Refresh. The non-generic IList members
 * route to the typed ones, so they raise the same events. ItemList adds a second view of the same
 * list, typed as IItem, and casts each incoming value with as.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Galmeria.Studio.Tree
{
    /// <summary>
    /// 项集合
    /// </summary>
    [Serializable]
    public class ItemListBase<T> : IItemCollection<T>, IList
       where T : class, IItem
    {
        public ItemListBase()
        {

        }

        /// <summary>
        /// 数据集合对象
        /// </summary>
        protected ObservableCollection<T> _children = new ObservableCollection<T>();

        /// <summary>
        /// 对象列表转换为数组
        /// </summary>
        public T[] ToArray()
        {
            return _children.ToArray();
        }

        #region 批量修改
        /// <summary>
        /// Counts how deeply batches are nested; _update stays true while a batch is open, and
        /// _changed records whether anything changed since the outermost BeginUpdate.
        /// </summary>
        private int _beginUpdateCount = 0;
        private bool _update = false;
        private bool _changed = false;

        /// <summary>
        /// 开始修改
        /// </summary>
        public void BeginUpdate()
        {
            _update = true;
            // Only the outermost BeginUpdate resets _changed, so changes made inside an inner
            // batch still count toward the final Refresh.
            if (_beginUpdateCount == 0)
            {
                _changed = false;
            }
            _beginUpdateCount++;
        }

        /// <summary>
        /// 结束修改
        /// </summary>
        public void EndUpdate()
        {
            // Each EndUpdate must pair with a BeginUpdate. For example, Begin, Begin, Add, End
            // leaves the count at 1 and returns without any event; the second End brings it to 0
            // and raises one Refresh instead of the Add.
            _beginUpdateCount--;
            if (_beginUpdateCount != 0)
            {
                return;
            }
            _update = false;
            if (_changed)
            {
                _changed = false;
                OnChildrenRefresh();
            }
        }


        #endregion

        /// <summary>
        /// 根据条件筛选数据集合移除
        /// </summary>
        /// <param name="predicate"></param>
        public void Remove(Func<T, bool> predicate)
        {
            // Matches are first copied into a list, because removing items while enumerating
            // _children would throw. Remove is virtual, so a subclass's parent handling and events
            // run for each item.
            var temp = this._children.Where(predicate).ToList();
            foreach (var item in temp)
            {
                Remove(item);
            }
        }

        /// <summary>
        /// 子节点类目发生变化
        /// </summary>
        public void OnChildCategoryChanged()
        {
            // Clears the list and re-adds the same items in the same order directly on _children.
            // Only the inner collection's Reset and Add notifications are raised, not this class's
            // CollectionChanged, and no item's parent is changed.
            List<T> list = new List<T>();
            list.AddRange(_children);
            this._children.Clear();
            foreach (var item in list)
            {
                this._children.Add(item);
            }
        }

        /// <summary>
        /// 根据名称查找对象
        /// </summary>
        public T this[string name]
        {
            // Names are compared ordinally; when names repeat the first match wins, and null is
            // returned when nothing matches.
            get { return this.FirstOrDefault(item => string.Equals(item.Name, name)); }
        }

        #region ChildrenChanged
        /// <summary>
        /// 子节点发生变化后引发
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

        /// <summary>
        /// 子节点添加后引发
        /// </summary>
        /// <param name="item"></param>
        protected virtual void OnChildAdded(T item)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemCollectionChangeEventArgs(item, ItemCollectionChangeAction.Add));
            }
        }

        /// <summary>
        /// 子节点移除之前引发
        /// </summary>
        /// <param name="item"></param>
        protected virtual void OnChildBeforeRemove(T item)
        {
            // Unlike the other On* methods, this one checks for an open batch itself, because
            // ItemCollectionBase.Remove calls it directly before the item is removed.
            if (_update)
            {
                _changed = true;
                return;
            }
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemCollectionChangeEventArgs(item, ItemCollectionChangeAction.BeforeRemove));
            }
        }

        /// <summary>
        /// 子节点移除后引发
        /// </summary>
        /// <param name="item"></param>
        protected virtual void OnChildRemoved(T item)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemCollectionChangeEventArgs(item, ItemCollectionChangeAction.Remove));
            }
        }

        /// <summary>
        /// 刷新引发
        /// </summary>
        protected virtual void OnChildrenRefresh()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemCollectionChangeEventArgs(ItemCollectionChangeAction.Refresh));
            }
        }

        /// <summary>
        /// 清空后引发
        /// </summary>
        protected virtual void OnChildrenClear()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemCollectionChangeEventArgs(ItemCollectionChangeAction.Clear));
            }
        }

        /// <summary>
        /// 插入引发
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        protected virtual void OnChildInsert(int index, T item)
        {
            if (CollectionChanged != null)
            {
                // The index is valid for handlers because the insert has already happened.
                CollectionChanged(this, new ItemCollectionChangeEventArgs(item, index, ItemCollectionChangeAction.Insert));
            }
        }
        #endregion



        #region IItemCollection
        public int IndexOf(T item)
        {
            return _children.IndexOf(item);
        }

        public virtual void Insert(int index, T item)
        {
            // The item is stored before any event is raised, so handlers already see it in the
            // list; during a batch only _changed is set.
            _children.Insert(index, item);
            if (_update)
            {
                _changed = true;
                return;
            }
            OnChildInsert(index, item);
        }

        public void RemoveAt(int index)
        {
            // Goes through Remove so that overrides and events run. If the same instance also sits
            // at a lower index, Remove takes that first occurrence, and an index out of range
            // throws from the indexer.
            this.Remove(this[index]);
        }

        public T this[int index]
        {
            get
            {
                return _children[index];
            }
            set
            {
                // Replaces the entry directly, so no Add or Remove logic runs and this class
                // raises no CollectionChanged; only the inner collection reports the replacement.
                _children[index] = value;
            }
        }

        public virtual void Add(T item)
        {
          
            _children.Add(item);
            if (_update)
            {
                _changed = true;
                return;
            }
            OnChildAdded(item);
        }

        public virtual void Clear()
        {
            // Raises one Clear event, with no BeforeRemove or Remove event for each item, and
            // changes no item's parent.
            _children.Clear();
            if (_update)
            {
                _changed = true;
                return;
            }
            OnChildrenClear();
        }

        public bool Contains(T item)
        {
            return _children.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _children.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _children.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public virtual bool Remove(T item)
        {
            // Events are raised only when the item was actually present; a missing item returns
            // false with no event and no batch mark.
            bool result = _children.Remove(item);
            if (result)
            {
                if (_update)
                {
                    _changed = true;
                }
                else
                {
                    OnChildRemoved(item);
                }
            }
            return result;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _children.GetEnumerator();
        }
        #endregion

        #region IList
        int IList.Add(object value)
        {
            // A value that is not a T becomes null. The returned index is the item's first
            // occurrence, so adding an instance that is already in the list returns its earlier
            // position.
            var item = value as T;
            this.Add(item);
            return this.IndexOf(item);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as T);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as T);
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as T);
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        void IList.Remove(object value)
        {
            this.Remove(value as T);
        }

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = value as T;
            }
        }


        void ICollection.CopyTo(Array array, int index)
        {
            // Writes each item at index plus its position through SetValue, so the target array's
            // element type must accept T.
            int i = 0;
            foreach (var item in this._children)
            {
                object target = item;
                array.SetValue(target, index + i);
                i++;
            }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _children.GetEnumerator();
        }
        #endregion

        #region INotifyCollectionChanged
        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            // Data-binding listeners subscribe straight to the inner collection, so they see every
            // single change, even inside a batch.
            add { lock (_children) { _children.CollectionChanged += value; } }
            remove { lock (_children) { _children.CollectionChanged -= value; } }
        }
        #endregion

        #region INotifyPropertyChanged

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { lock (_children) { ((INotifyPropertyChanged)_children).PropertyChanged += value; } }
            remove { lock (_children) { ((INotifyPropertyChanged)_children).PropertyChanged -= value; } }
        }


        #endregion

    }

    /// <summary>
    /// Adds a second, IItem-typed view of the same list. Incoming IItem values are cast with as, so
    /// one that is not a T becomes null, and calls written as base. bind to ItemListBase's own
    /// members, not to subclass overrides.
    /// </summary>
    [Serializable]
    public class ItemList<T> : ItemListBase<T>, IItemCollection<IItem>
           where T : class, IItem
    {
        IItem IItemCollection<IItem>.this[int index]
        {
            get
            {
                return this[index];
            }
        }

        IItem IItemCollection<IItem>.this[string name]
        {
            get
            {
                return this[name];
            }
        }
        /// <summary>
        /// 根据条件筛选数据集合移除
        /// </summary>
        /// <param name="predicate"></param>
        public void Remove(Func<IItem, bool> predicate)
        {
            // Func<IItem, bool> converts to Func<T, bool> by delegate contravariance, because T
            // implements IItem, so the same snapshot-then-remove logic runs.
            base.Remove(predicate);
        }

        #region IList

        int IList<IItem>.IndexOf(IItem item)
        {
            return IndexOf(item as T);
        }

        void IList<IItem>.Insert(int index, IItem item)
        {
            base.Insert(index, item as T);
        }

        void IList<IItem>.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        IItem IList<IItem>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = value as T;
            }
        }
        #endregion

        #region ICollection
        void ICollection<IItem>.Add(IItem item)
        {
            base.Add(item as T);
        }

        bool ICollection<IItem>.Contains(IItem item)
        {
            return Contains(item as T);
        }

        void ICollection<IItem>.CopyTo(IItem[] array, int arrayIndex)
        {
            int i = arrayIndex;
            foreach (T item in this)
            {
                array[i] = item;
                i++;
            }
        }

        bool ICollection<IItem>.Remove(IItem item)
        {
            return base.Remove(item as T);
        }

        IEnumerator<IItem> IEnumerable<IItem>.GetEnumerator()
        {
            foreach (T item in this)
            {
                yield return item;
            }
        }


        /// <summary>
        /// 子节点发生变化后引发
        /// </summary>
        event EventHandler<ItemCollectionChangeEventArgs> IItemCollection<IItem>.CollectionChanged
        {
            // Forwards to the base event, so subscribers through either interface share one list
            // of handlers and get the same notifications.
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }
        #endregion

    }
}
