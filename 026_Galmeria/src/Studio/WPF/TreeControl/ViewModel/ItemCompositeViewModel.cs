/*
 * Mirrors the children of an item composite into tree view models, either flat in composite order
 * or grouped under Category folders named by each item's backslash-separated Category path. Weak
 * event managers deliver the composite's categorization toggles and child collection changes
 * through ReceiveWeakEvent, which routes them to add, insert, remove, clear or rebuild handlers. A
 * dictionary from item to view model tracks the children created here, whichever folder holds
 * them, and is kept in step with the visible collections. Folders are created on demand and
 * removed again once a removal leaves them empty.
 */
using System;
using System.Linq;
using Galmeria.Studio.Tree;
using System.Collections.Generic;
using System.Windows;
using Galmeria.Wpf.WeekEventManagers;
using System.ComponentModel;
using System.Windows.Threading;

namespace Galmeria.Studio.WPF.TreeControl.ViewModel
{
    public class ItemCompositeViewModel : ItemViewModel
    {
        /// <summary>
        /// Keyed by item rather than by position, so RefreshChildren can find the view models whose
        /// items have left the composite.
        /// </summary>
        private readonly Dictionary<IItem, ItemViewModel> _childNodes = new Dictionary<IItem, ItemViewModel>();
        /// <summary>
        /// Set after the first BuildViewModel so later calls return at once.
        /// </summary>
        private bool _isBuildedViewModel;

        public ItemCompositeViewModel(IItemComposite itemComposite, TreeControl treeControl)
            : base(itemComposite, treeControl)
        {
            // Category passes a null item, so folders subscribe to nothing here.
            if (Composite == null) return;
            IsCategorizedChangedWeakEventManager.AddListener(Composite, this);
            CompositeChildrenWeakEventManager.AddListener(Composite.Children, this);
        }

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(IsCategorizedChangedWeakEventManager))
            {
                ItemCompositeIsCategorizedChanged(sender, e);
                return true;
            }
            if (managerType == typeof(CompositeChildrenWeakEventManager))
            {
                ChildrenCollectionChanged(sender, e as ItemCollectionChangeEventArgs);
                return true;
            }
            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        protected internal override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            if (Composite != null)
            {
                IsCategorizedChangedWeakEventManager.RemoveListener(Composite, this);
                CompositeChildrenWeakEventManager.RemoveListener(Composite.Children, this);
            }
            // Children unsubscribe recursively, so tearing down one node detaches its whole
            // subtree.
            foreach (var child in Children)
            {
                child.UnsubscribeEvent();
            }
        }

        private ItemViewModel CreateItemViewModel(IItem child)
        {
            return CreateItemViewModel(child, OwnerTreeControl);
        }

        private void ChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                case ItemCollectionChangeAction.Add:
                    OnAddChild(e.Element);
                    break;
                case ItemCollectionChangeAction.Insert:
                    OnInsertChild(e.Element, e.Index);
                    break;
                case ItemCollectionChangeAction.Remove:
                    OnRemoveChild(e.Element);
                    break;
                case ItemCollectionChangeAction.Clear:
                    ChildrenClear();
                    break;
                case ItemCollectionChangeAction.Refresh:
                    RefreshChildren();
                    break;
            }
        }

        private void RefreshChildren()
        {
            if (Composite == null) return;
            StartUpdate();
            // The copy is taken before inserting, so it holds only pre-existing view models;
            // entries matched in the loop are taken out of it and what remains is stale. Example:
            // map {a, b} and composite [a, c] insert c, keep a and remove b.
            var viewModels = new Dictionary<IItem, ItemViewModel>(_childNodes);
            for (var index = 0; index < Composite.Children.Count; index++)
            {
                var item = Composite.Children[index];
                OnInsertChild(item, index);
                viewModels.Remove(item);
            }
            foreach (var vm in viewModels)
            {
                var parent = vm.Value.ParentViewModel;
                if (parent != null)
                {
                    vm.Value.UnsubscribeEvent();
                    // Removed from its actual parent, which may be a nested folder rather than
                    // this node.
                    parent.Children.Remove(vm.Value);
                }
                _childNodes.Remove(vm.Key);
            }
            EndUpdate();
        }

        public IItemComposite Composite
        {
            get { return Item as IItemComposite; }
        }

        private void ItemCompositeIsCategorizedChanged(object sender, EventArgs e)
        {
            if (Composite == null) return;
            // Turning categorization on regroups the children into folders; turning it off lays
            // them out flat.
            if (Composite.IsCategorized) CategoryInit();
            else CategoryDeinit();
        }

        private void CategoryDeinit()
        {
            ChildrenClear();
            if (Composite != null)
            {
                foreach (var child in Composite.Children)
                {
                    if (!ContainsItem(child))
                    {
                        var newChild = CreateItemViewModel(child);
                        // Added directly in composite order with no sorting; the ContainsItem
                        // check skips an item already present.
                        Children.Add(newChild);
                        newChild.BuildViewModel();
                        _childNodes.Add(newChild.GetItem(), newChild);
                    }
                }
            }
        }

        protected bool ContainsItem(IItem item)
        {
            return ContainsItem(Children, item);
        }

        private static bool ContainsItem(IList<ItemViewModel> list, IItem item)
        {
            return list.Any(catItem => catItem.IsItemEquals(item));
        }


        public override void BuildViewModel()
        {
            // Runs once per instance; CategoryInit clears and repopulates, so a second build would
            // rebuild all children.
            if (_isBuildedViewModel) return;
            CategoryInit();
            foreach (var itemViewModel in Children)
                itemViewModel.BuildViewModel();
            base.BuildViewModel();
            _isBuildedViewModel = true;
        }

        protected virtual void CategoryInit()
        {
            ChildrenClear();
            if (Composite != null)
            {
                foreach (var child in Composite.Children)
                {
                    OnAddChild(child);
                }
            }
        }

        private void ChildrenClear()
        {
            // Each child unsubscribes before the collections are emptied, so dropped view models
            // stop receiving events.
            foreach (var itemViewModel in Children)
            {
                itemViewModel.UnsubscribeEvent();
            }
            Children.Clear();
            _childNodes.Clear();
        }

        public bool InsertChild(ItemViewModel itemViewModel, int index)
        {
            IList<ItemViewModel> collection = null;
            Category cat = null;
            // The root collection is used when the item has no category or the composite is not
            // categorized; otherwise the folder path is found or created. Composite is read only
            // when the category is non-empty.
            if (string.IsNullOrEmpty(itemViewModel.GetItem().Category) || (!Composite.IsCategorized))
                collection = Children;
            else
            {
                cat = FindCategory(itemViewModel.GetItem().Category, true);
                collection = cat.Children;
            }
            var i = 0;
            // Position: skip folders, which stay first, then skip items whose index among the
            // parent's children is below the target. Example: parent children [A, B, C],
            // collection [Folder, A, C], inserting B at 1 gives i = 2, between A and C.
            if (collection.Count != 0)
            {
                foreach (var vm in collection)
                {
                    if (vm is Category || (itemViewModel.GetItem().Parent.Children.IndexOf(vm.GetItem()) < index))
                        i++;
                    else break;
                }
            }
            // Returns false without inserting when an equal item is already there; the caller then
            // discards the new view model.
            if (!ContainsItem(collection, itemViewModel.GetItem()))
            {
                InsertNodeToCollection(collection, itemViewModel, i);
                return true;
            }
            return false;
        }

        private void InsertNodeToCollection(IList<ItemViewModel> collection, ItemViewModel node, int index)
        {
            collection.Insert(index, node);
        }

        private void OnInsertChild(IItem item, int index)
        {
            var newChild = ItemViewModel.CreateItemViewModel(item, OwnerTreeControl);
           
            // A duplicate view model is unsubscribed and dropped, so it is never built or recorded
            // in the map.
            if (!InsertChild(newChild, index))
            {
                newChild.UnsubscribeEvent();
                return;
            }
            newChild.BuildViewModel();
            _childNodes.Add(newChild.GetItem(), newChild);
        }

        private void OnAddChild(IItem child)
        {
            IList<ItemViewModel> collection = null;
            ItemCompositeViewModel cat = null;
            // Same collection choice as InsertChild, but the position comes from
            // AddNodeToCollection rather than the composite index.
            if (string.IsNullOrEmpty(child.Category) || (!Composite.IsCategorized)) 
                collection = Children;
            else
            {
                cat = FindCategory(child.Category, true);
                collection = cat.Children;
            }
            if (!ContainsItem(collection, child))
            {
                var newChild = ItemViewModel.CreateItemViewModel(child, OwnerTreeControl);
                AddNodeToCollection(collection, newChild);
                newChild.BuildViewModel();
                _childNodes.Add(newChild.GetItem(), newChild);
            }
        }

        private void OnRemoveChild(IItem item)
        {
            if (_childNodes.ContainsKey(item)) _childNodes.Remove(item);
            // Items placed directly under this node are removed first; otherwise the innermost
            // folder holding the item is searched for.
            if (RemoveItem(item)) return;
            var cat = FindItemCategory(item);
            if (cat == null) return;
            cat.RemoveItem(item);
            // Walks up from that folder removing each one that became empty, stopping at the first
            // with children left. A top-level folder has no Category parent and is removed from
            // this node's own Children; its own collection handler may already have detached it,
            // which the Contains check tolerates.
            do
            {
                if (cat.Children.Count != 0) break;
                var parent = cat.ParentViewModel as Category;
                cat.UnsubscribeEvent();
                if (parent != null)
                    parent.Children.Remove(cat);
                else if (Children.Contains(cat))
                    Children.Remove(cat);
                cat = parent;
            } while (cat != null);
        }

        private bool RemoveItem(IItem item)
        {
            foreach (var itemViewModel in Children)
            {
                if (itemViewModel.IsItemEquals(item))
                {
                    itemViewModel.UnsubscribeEvent();
                    Children.Remove(itemViewModel);
                    return true;
                }
            }
            return false;
        }

        internal Category FindItemCategory(IItem item)
        {
            // Depth-first through Category children only, checking each folder's direct children
            // before its subfolders; returns null when no folder holds the item.
            foreach (var childViewModel in Children)
            {
                var childCategory = childViewModel as Category;
                if (childCategory != null)
                {
                    if (ContainsItem(childCategory.Children, item))
                        return childCategory;
                    var cat = childCategory.FindItemCategory(item);
                    if (cat != null)
                        return cat;
                }
            }
            return null;
        }



        private Category FindCategory(string category, bool needCreate)
        {
            if (string.IsNullOrEmpty(category)) return null;
            var col = Children;
            Category findedCategory = null;
            // Splits on backslashes and skips empty segments, so Tools\Debug and \Tools\Debug both
            // resolve to Debug inside Tools. Each level matches a folder by Text; a missing one is
            // created and added sorted when needCreate is set, otherwise the search stops and
            // returns null.
            foreach (var name in category.Split('\\'))
            {
                if (string.IsNullOrEmpty(name)) continue;
                findedCategory = null;
                foreach (var childViewModel in col)
                {
                    var childCategory = childViewModel as Category;
                    if (childCategory != null && childCategory.Text == name)
                    {
                        findedCategory = childCategory;
                        break;
                    }
                }
                if (findedCategory == null)
                {
                    if (!needCreate) break;
                    findedCategory = new Category(OwnerTreeControl) {Text = name};
                    AddNodeToCollection(col, findedCategory);
                }
                col = findedCategory.Children;
            }
            return findedCategory;
        }

        /// <summary>
        /// Sorted insertion happens for ascending order, for folders, or when the item's parent is
        /// sorted; otherwise the node is appended at the end.
        /// </summary>
        public void AddNodeToCollection(IList<ItemViewModel> collection, ItemViewModel node)
        {
            if ((OwnerTreeControl.Sorting == SortOrder.ASCENDING) || (node is Category) ||
                ((node.GetItem().Parent != null) && node.GetItem().Parent.IsSorted))
            {
                var i = 0;
                foreach (var vm in collection)
                {
                    // Comparer precedence: TableSorter on view models, then ItemSorter on items,
                    // then NodeTextSorter on text, and finally string.Compare on text.
                    var sort = OwnerTreeControl.TableSorter == null 
                        ? OwnerTreeControl.ItemSorter == null
                        ? OwnerTreeControl.NodeTextSorter == null ? string.Compare(vm.Text, node.Text) : OwnerTreeControl.NodeTextSorter.Compare(vm.Text, node.Text)
                        : OwnerTreeControl.ItemSorter.Compare(vm.GetItem(), node.GetItem())
                        : OwnerTreeControl.TableSorter.Compare(vm, node);
                    if ((OwnerTreeControl.Sorting == SortOrder.ASCENDING) || (node is Category) ||
                        ((node.GetItem().Parent != null) && node.GetItem().Parent.IsSorted))
                    {

                        // Counting existing entries that compare less than or equal places the new
                        // node after its equals, so equal names keep arrival order. Example: [a,
                        // c] with b compares -1 then 1, inserting at 1.
                        if (sort <= 0) i++;
                        else break;
                    }
                    else
                    {
                        if (sort >= 0) i++;
                        else break;
                    }
                }
                InsertNodeToCollection(collection, node, i);
            }
            else
            {
                // Appending runs synchronously through the tree control's Dispatcher, on its
                // thread.
                OwnerTreeControl.Dispatcher.Invoke((Action)(() => InsertNodeToCollection(collection, node, collection.Count)));
            }
        }
    }
}
