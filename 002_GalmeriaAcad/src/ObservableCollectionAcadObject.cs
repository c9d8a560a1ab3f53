/*
 * Observable collection of drawing objects that points each item's ContentList.Parent at Owner
 * while the item is in the collection, and sets it back to null on removal or clear. Null items
 * are dropped without notice on insert and set. The range and WithoutEvents methods work on Items
 * directly, bypassing the overrides, so they raise no per-item events and leave Parent unchanged.
 * The two range methods raise one Reset afterwards, and OnCollectionReset lets callers raise it
 * after silent changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Galmeria.Studio.DataBase;

namespace Galmeria.Acad
{
    /// <summary>
    /// Расширение основного класса
    /// </summary>
    public class ObservableCollectionAcadObject : ObservableCollection<IAcadObject>
    {
        public ObservableCollectionAcadObject (IAcadObject owner) 
        {
            Owner = owner;
        }

        public IAcadObject Owner { get; set; }
        public IAcadObject Parent { get; set; }

        protected override void InsertItem(int index, IAcadObject item)
        {
            if (item == null)
                return;
            // Parent is assigned before the item is inserted and observers are notified.
            item.ContentList.Parent = Owner;
            base.InsertItem(index, item);
        }

        public void AddRange(IEnumerable<IAcadObject> collection)
        {
            foreach (IAcadObject item in collection)
                Items.Add(item);
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs
                (System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public void RemoveRange(IEnumerable<IAcadObject> collection)
        {
            // Each item's first occurrence is removed; items that are not present are skipped.
            foreach (IAcadObject item in collection)
                Items.Remove(item);
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs
                (System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public void AddRangeWithoutEvents(IEnumerable<IAcadObject> collection)
        {
            foreach (IAcadObject item in collection)
                Items.Add(item);
        }

        public void RemoveRangeWithoutEvents(
            IEnumerable<IAcadObject> collection)
        {
            foreach (IAcadObject item in collection)
                Items.Remove(item);
        }

        public void RemoveItemWithoutEvents(IAcadObject item)
        {
            Items.Remove(item);
        }

        public void OnCollectionReset()
        {
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs
                (System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        protected override void SetItem(int index, IAcadObject item)
        {
            if (item == null)
                return;
            base.SetItem(index, item);
            // Here Parent is assigned after the base has replaced the slot.
            item.ContentList.Parent = Owner;
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because afterwards the index no longer refers to
            // it.
            base[index].ContentList.Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            // Parents are cleared while the items are still present, before the base empties the
            // list.
            foreach (IAcadObject item in this)
                item.ContentList.Parent = null;
            base.ClearItems();
        }
    }
}
