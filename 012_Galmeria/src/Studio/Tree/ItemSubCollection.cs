/*
 * Gives a live view of the items in the source collection that are also a K, filtering the source
 * again on every read. The view stores nothing of its own. Writes go straight to the source, with
 * each K cast to T. When the source reports a change for an element that is a K, or a change with
 * no single element, the view raises three notifications in turn: its typed CollectionChanged, a
 * Reset on the non-generic INotifyCollectionChanged event, and a "Count" PropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Galmeria.Studio.Tree
{
    /// <summary>
    /// A live view of the items of a collection that are a K (the fields of a table that are
    /// primitive, children, lists...): it holds nothing itself, so items added to or removed from
    /// the source show in the view; adding or removing through the view changes the source.
    /// </summary>
    public class ItemSubCollection<T, K> : IItemCollection<K>
        where T : class, IItem
        where K : class, IItem
    {
        /// <summary>
        /// The only storage behind the view, so every count, index and lookup below is computed
        /// from it at call time.
        /// </summary>
        private readonly IItemCollection<T> _source;

        public ItemSubCollection(IItemCollection<T> source)
        {
            _source = source;
            // The view stays subscribed for as long as the source keeps this handler.
            _source.CollectionChanged += OnSourceCollectionChanged;
        }

        private List<K> Items
        {
            // Builds a fresh list in source order on each access, so each member call is O(n) and
            // indexes count K items only. For example, a source [a:K, b, c:K] gives [a, c], and
            // index 1 is c.
            get { return _source.OfType<K>().ToList(); }
        }

        private void OnSourceCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            // A change to a non-K element is dropped. A null Element passes through, so a change
            // that names no single element still reaches the listeners.
            if (e.Element != null && !(e.Element is K))
                return;
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, e);
            var changed = _collectionChanged;
            if (changed != null)
                changed(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            var property = PropertyChanged;
            if (property != null)
                property(this, new PropertyChangedEventArgs("Count"));
        }

        public K this[int index]
        {
            get { return Items[index]; }
            // Items cannot be replaced by position; callers must Remove and then Insert.
            set { throw new NotSupportedException(); }
        }

        public K this[string name]
        {
            // Returns the first match in source order, or null if there is none. string.Equals
            // here is an ordinal, case-sensitive comparison.
            get { return Items.FirstOrDefault(item => string.Equals(item.Name, name)); }
        }

        public event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

        /// <summary>
        /// Backs the explicit INotifyCollectionChanged event, which leaves the public
        /// CollectionChanged name for the typed event.
        /// </summary>
        private event NotifyCollectionChangedEventHandler _collectionChanged;

        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add { _collectionChanged += value; }
            remove { _collectionChanged -= value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void BeginUpdate()
        {
            _source.BeginUpdate();
        }

        public void EndUpdate()
        {
            _source.EndUpdate();
        }

        public void Remove(Func<K, bool> predicate)
        {
            // The predicate only ever sees items that are K; items of other types are never passed
            // to it and are kept.
            _source.Remove(item => item is K && predicate(item as K));
        }

        public int IndexOf(K item)
        {
            return Items.IndexOf(item);
        }

        public void Insert(int index, K item)
        {
            var items = Items;
            // Maps a view index to a source index. With source [a:K, b, c:K], Insert(1, x) puts x
            // before c at source index 2, giving the view [a, x, c]. Any index at or past the
            // view's Count appends at the end of the source.
            _source.Insert(index < items.Count ? _source.IndexOf((T)(object)items[index]) : _source.Count, (T)(object)item);
        }

        public void RemoveAt(int index)
        {
            // The index is a view position, so an out-of-range index fails in the snapshot list
            // before the source is touched.
            _source.Remove((T)(object)Items[index]);
        }

        public void Add(K item)
        {
            // The item goes to the end of the source, so it shows last in the view. A K that is
            // not a T fails the cast.
            _source.Add((T)(object)item);
        }

        public void Clear()
        {
            // Removes only the K items; the source's other items stay.
            _source.Remove(item => item is K);
        }

        public bool Contains(K item)
        {
            return Items.Contains(item);
        }

        public void CopyTo(K[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public bool IsReadOnly
        {
            get { return _source.IsReadOnly; }
        }

        public bool Remove(K item)
        {
            return _source.Remove((T)(object)item);
        }

        public IEnumerator<K> GetEnumerator()
        {
            // Enumerates a snapshot, so a change to the source during the loop does not affect it.
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
