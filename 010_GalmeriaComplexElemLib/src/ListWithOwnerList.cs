using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Galmeria.ComplexElemLib
{
    /// <summary>
    /// A list whose items know it: each item added gets the list's owner as its ListOwner (and loses it when removed),
    /// so that an item can tell its owner that it changed.
    /// </summary>
    public class ListWithOwner<TItem, TOwner> : Collection<TItem>
        where TItem : IListWithOwnerItem<TOwner>
    {
        private readonly TOwner _owner;

        public ListWithOwner(TOwner owner)
        {
            _owner = owner;
        }

        public TOwner Owner
        {
            get { return _owner; }
        }

        public void AddRange(IEnumerable<TItem> items)
        {
            foreach (TItem item in items)
                Add(item);
        }

        protected override void InsertItem(int index, TItem item)
        {
            item.ListOwner = _owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, TItem item)
        {
            this[index].ListOwner = default(TOwner);
            item.ListOwner = _owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].ListOwner = default(TOwner);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (TItem item in this)
                item.ListOwner = default(TOwner);
            base.ClearItems();
        }
    }
}
