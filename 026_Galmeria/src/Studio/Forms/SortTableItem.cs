/*
 * Tree node whose expanded state doubles as its checked state and whose edits are tracked through
 * one change flag. Any add or remove among the children, and any change to Expand, sets
 * HasChanges. A nested node passes that flag up to its SortTableItem parent, so the flag is stored
 * and HasChangesChanged raised only on the topmost SortTableItem. Collapsing a node collapses its
 * whole subtree, expanding one expands every SortTableItem ancestor, and each actual Expand change
 * raises CheckedChanged.
 */
using System;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using static GalvaRio.Utils;

namespace Galmeria.Studio.Forms
{
    [ItemSerializable(Name = "SortTableItem")]
    public class SortTableItem : ItemComposite, Tree.ICheckable, ISortTableItem
    {
        private bool _hasChanges;

        public SortTableItem()
        {
            Children.CollectionChanged += Children_CollectionChanged;
        }

        void Children_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            HasChanges = true;
        }

        public virtual bool HasChanges
        {
            set
            {
                if (_hasChanges == value)
                    return;

                // A nested item stores nothing itself; the value climbs one level per call until
                // it reaches an item whose parent is not a SortTableItem, and that item stores it
                // and raises the event.
                var pickListActionItem = Parent as SortTableItem;
                if (pickListActionItem != null)
                {
                    pickListActionItem.HasChanges = value;
                    return;
                }

                _hasChanges = value;
                RiseHasChangesChanged();
            }
            get
            {
                return _hasChanges;
            }
        }

        public event EventHandler HasChangesChanged;
        private void RiseHasChangesChanged()
        {
            var handler = HasChangesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private bool _expand;
        [Studio.Reflection.ItemPropertySerializable]
        public bool Expand
        {
            get
            {
                return _expand;
            }
            set
            {
                if (_expand == value)
                {
                    return;
                }
                _expand = value;
                HasChanges = true;
                
                if (!_expand)
                {
                    // Every child is cast to SortTableItem, so a child of any other type throws
                    // InvalidCastException. The recursion ends because an item already collapsed
                    // returns at the equality check; collapsing A with child B and grandchild C
                    // sets A, then B, then C to false.
                    foreach (SortTableItem item in Children)
                    {
                        item.Expand = false;
                    }
                }
                else
                {
                    // Expanding climbs the ancestors instead: expanding C above sets B and then A
                    // to true, and stops at the first ancestor already expanded.
                    var parent = Parent as SortTableItem;
                    if (parent != null)
                    {
                        parent.Expand = true;
                    }
                }

                // Raised after the cascade, so each descendant whose state changed has already
                // raised its own CheckedChanged.
                InvokeCheckedChanged();
            }
        }

        /// <summary>
        /// Checking a node is the same as expanding it, with the same cascades.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return Expand;
            }
            set
            {
                Expand = value;
            }
        }

        public event EventHandler CheckedChanged;
        private void InvokeCheckedChanged()
        {
            var handler = CheckedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool OwnExpandFlag { get; set; }
    }
}
