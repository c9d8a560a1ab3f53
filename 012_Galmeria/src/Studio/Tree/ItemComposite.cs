/*
 * Gives a tree item a child collection made on demand and two flags, IsCategorized and IsSorted;
 * of the two, only IsCategorized sends notifications when it changes. GetChild and GetChildren
 * scan the children in order and filter them by type. Copy duplicates the flags and, by default,
 * the whole subtree, and OnFree releases the children before the item.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.Tree
{
    /// <summary>
    /// A tree item with children. The child collection is made on first use by
    /// CreateItemCollection, which subclasses override to hold a typed list; adding a child sets
    /// its Parent.
    /// </summary>
    [Serializable]
    [ItemSerializable(Name = "ItemComposite")]
    public class ItemComposite : Item, IItemComposite
    {
        /// <summary>
        /// Null until Children is first read; OnFree checks the field rather than the property, so
        /// freeing never creates a collection.
        /// </summary>
        private IItemCollection<IItem> _children;
        private bool _isCategorized;
        private bool _isSorted;

        /// <summary>
        /// Marked NonSerialized, so binary serialization does not try to write the subscribed
        /// handlers.
        /// </summary>
        [NonSerialized]
        private EventHandler _isCategorizedChanged;

        public ItemComposite()
        {
        }

        /// <summary>
        /// Copy constructor that takes over the two flags; children are not copied here.
        /// </summary>
        public ItemComposite(ItemComposite item)
            : base(item)
        {
            _isCategorized = item._isCategorized;
            _isSorted = item._isSorted;
        }

        public virtual IItemCollection<IItem> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = CreateItemCollection();
                }
                return _children;
            }
        }

        protected virtual IItemCollection<IItem> CreateItemCollection()
        {
            return new ItemCollection<Item>(this);
        }

        public virtual bool IsCategorized
        {
            get { return _isCategorized; }
            set
            {
                // Setting the same value does nothing, so PropertyChanged and IsCategorizedChanged
                // fire only on a real change.
                if (_isCategorized == value)
                    return;
                _isCategorized = value;
                OnIsCategorizedChanged();
            }
        }

        public event EventHandler IsCategorizedChanged
        {
            add { _isCategorizedChanged += value; }
            remove { _isCategorizedChanged -= value; }
        }

        protected virtual void OnIsCategorizedChanged()
        {
            InvokePropertyChanged("IsCategorized");
            if (_isCategorizedChanged != null)
                _isCategorizedChanged(this, EventArgs.Empty);
        }

        public virtual bool IsSorted
        {
            get { return _isSorted; }
            // Unlike IsCategorized, a change here raises no notification.
            set { _isSorted = value; }
        }

        /// <summary>
        /// The first child of type T, or null.
        /// </summary>
        public T GetChild<T>() where T : class
        {
            foreach (IItem child in Children)
            {
                T result = child as T;
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// The children of type T, in order.
        /// </summary>
        public List<T> GetChildren<T>() where T : class
        {
            var result = new List<T>();
            foreach (IItem child in Children)
            {
                T item = child as T;
                if (item != null)
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Copies the item together with copies of its children.
        /// </summary>
        public override IItem Copy()
        {
            return Copy(true);
        }

        public virtual IItemComposite Copy(bool copyChildren)
        {
            var item = (ItemComposite)base.Copy();
            // The flags are set through the properties, so the copy raises IsCategorizedChanged
            // when the value differs from what base.Copy produced.
            item.IsCategorized = IsCategorized;
            item.IsSorted = IsSorted;
            if (copyChildren)
            {
                // Each child is copied with its own Copy, so composite children copy their
                // subtrees in turn; the snapshot keeps the loop independent of changes to this
                // collection.
                foreach (IItem child in new List<IItem>(Children))
                {
                    item.Children.Add(child.Copy());
                }
            }
            return item;
        }

        /// <summary>
        /// Frees the children first, then the item itself.
        /// </summary>
        public override void OnFree()
        {
            if (_children != null)
            {
                // The snapshot keeps the loop valid if a child's OnFree changes this collection.
                foreach (IItem child in new List<IItem>(_children))
                {
                    child.OnFree();
                }
            }
            base.OnFree();
        }
    }
}
