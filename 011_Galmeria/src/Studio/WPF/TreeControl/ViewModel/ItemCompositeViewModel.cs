using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Studio.Tree;
using Galmeria.Wpf.WeekEventManagers;

namespace Galmeria.Studio.WPF.TreeControl.ViewModel
{
    #region ItemCompositeViewModel - модель представления сложного объекта (с детьми).
    public class ItemCompositeViewModel: ItemViewModel
    {

        /// <summary>
        /// Handles only the two managers this class subscribes to and passes any other to the base;
        /// returning true marks the event as handled.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(IsCategorizedChangedWeakEventManager))
            {
                this.ItemCompositeIsCategorizedChanged(sender, e);

                return true;
            }
            else if (managerType == typeof(CompositeChildrenWeakEventManager))
            {
                this.ChildrenCollectionChanged(sender, e as ItemCollectionChangeEventArgs);

                return true;
            }

            return base.ReceiveWeakEvent(managerType, sender, e);
        }
        #region fields
        private readonly Dictionary<IItem, ItemViewModel> _childNodes = new Dictionary<IItem, ItemViewModel>();

        /// <summary>
        ///  Признак того что обьект уже построен
        /// </summary>
        private bool _isBuildedViewModel;
        #endregion

        #region constructor
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="itemComposite">IItemComposite</param>
        /// <param name="treeControl">owner</param>
        public ItemCompositeViewModel(IItemComposite itemComposite, TreeControl treeControl)
            : base(itemComposite, treeControl)
        {
            // When the item is not an IItemComposite, no listeners are registered, and
            // UnsubscribeEvent skips their removal too.
            if (this.Composite == null)
                return;

            IsCategorizedChangedWeakEventManager.AddListener(this.Composite, this);
            CompositeChildrenWeakEventManager.AddListener(this.Composite.Children, this);
        }
        #endregion

        protected internal override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();

            if (this.Composite != null)
            {
                IsCategorizedChangedWeakEventManager.RemoveListener(this.Composite, this);
                CompositeChildrenWeakEventManager.RemoveListener(this.Composite.Children, this);
            }


            // Unsubscribing cascades through the whole subtree, including categories.
            foreach (var child in this.Children)
                child.UnsubscribeEvent();
        }

        #region child CRUD(create, remove operations)
        /// <summary>
        /// Созадать ребенка.
        /// </summary>
        /// <param name="child">информация о необходимом узле.</param>
        /// <returns>новый объект модели представления.</returns>
        private ItemViewModel CreateItemViewModel(IItem child)
        {
            return ItemViewModel.CreateItemViewModel(child, this.OwnerTreeControl);
        }

        private void ChildrenCollectionChanged(object sender, Studio.Tree.ItemCollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                case ItemCollectionChangeAction.Add:
                    this.OnAddChild(e.Element);
                    break;
                case ItemCollectionChangeAction.Insert:
                    this.OnInsertChild(e.Element, e.Index);
                    break;
                case ItemCollectionChangeAction.Remove:
                    this.OnRemoveChild(e.Element);
                    break;
                case ItemCollectionChangeAction.Clear:
                    this.ChildrenClear();
                    break;
                // A category change on an item is handled by reconciling the whole child list
                // rather than moving that one node.
                case ItemCollectionChangeAction.CategoryChanged:
                    this.RefreshChildren();
                    break;
                default:
                    break;
            }
        }

        private void RefreshChildren()
        {
            if (this.Composite != null)
            {
                this.StartUpdate();

                // This is a snapshot of the current mapping. Every item still in Children is taken
                // off it, and whatever remains after the loop belongs to items no longer in the
                // collection.
                var tmpIndex = new Dictionary<IItem, ItemViewModel>(this._childNodes);
                for (int newIndex = 0; newIndex < this.Composite.Children.Count; newIndex++)
                {
                    var item = this.Composite.Children[newIndex];
                    // OnInsertChild creates a view model that is dropped when the item already
                    // exists in its target list. The existing node therefore stays where it is,
                    // and only new or moved items are placed by index.
                    this.OnInsertChild(item, newIndex);
                    tmpIndex.Remove(item);
                }

                // оставшееся удаляем
                foreach (var kvItem in tmpIndex)
                {
                    var parentVm = kvItem.Value.ParentViewModel;
                    if (parentVm != null)
                    {
                        // Unsubscribing happens before detaching, so a removed node stops
                        // receiving weak events from its item.
                        kvItem.Value.UnsubscribeEvent();
                        parentVm.Children.Remove(kvItem.Value);
                    }

                    this._childNodes.Remove(kvItem.Key);
                }

                this.EndUpdate();
            }
        }
        #endregion


        #region properties
        /// <summary>
        ///  IItemComposite.
        /// </summary>
        public IItemComposite Composite
        {
            get { return base.Item as IItemComposite; }
        }
        #endregion

        #region private methods

        private void ItemCompositeIsCategorizedChanged(object sender, EventArgs e)
        {
            if (this.Composite == null)
                return;
            if (this.Composite.IsCategorized)
            {
                this.CategoryInit();
            }
            else
            {
                this.CategoryDeinit();
            }
        }

        private void CategoryDeinit()
        {
            // Switching categorization off rebuilds a flat list in source order without sorting,
            // and skips items already present.
            this.ChildrenClear();
            if (this.Composite != null)
            foreach (var child in this.Composite.Children)
            {
                if (!this.ContainsItem(child))
                {
                    var childVm = this.CreateItemViewModel(child);
                    this.Children.Add(childVm);
                    childVm.BuildViewModel();
                    this._childNodes.Add(childVm.GetItem(), childVm);
                }
            }
        }

        protected bool ContainsItem(IItem item)
        {
            return ContainsItem(this.Children, item);
        }

        private static bool ContainsItem(IList<ItemViewModel> list, IItem item)
        {
            return list.Any(catItem => catItem.IsItemEquals(item));
        }

        /// <summary>
        /// Build
        /// </summary>
        public override void BuildViewModel()
        {
            // Building happens once; later calls do nothing, even though CategoryInit could
            // rebuild the children.
            if (this._isBuildedViewModel)
                return;
            // Children are regrouped from the current Composite state before each one is built.
            this.CategoryInit();
            foreach (ItemViewModel model in this.Children)
            {
                model.BuildViewModel();
            }

            base.BuildViewModel();

            this._isBuildedViewModel = true;
        }
        protected virtual void CategoryInit()
        {
            // Clearing first unsubscribes every old child view model before it is recreated.
            this.ChildrenClear();
            if (this.Composite != null)
            foreach (var child in this.Composite.Children)
            {
                    this.OnAddChild(child);
            }
        }

        /// <summary>
        /// Очистить список и отписаться от событий.
        /// </summary>
        private void ChildrenClear()
        {
            // Children are unsubscribed before the list and the map are cleared, so no detached
            // node keeps its listeners.
            foreach (ItemViewModel model in this.Children)
            {
                model.UnsubscribeEvent();
            }
            this.Children.Clear();
            this._childNodes.Clear();
        }
        #endregion

        #region Событие коллекции Children в IItemComposite

        /// <summary>
        /// Добавить ребенка
        /// вынесено из метода OnAddChild
        /// так как необходимо добавить ребенка
        /// как в заранее определенную (согласно критерию) коллекцию,
        /// так и на конкретную позицию(индекс).
        /// </summary>
        /// <param name="itemViewModel">ItemViewModel</param>
        /// <param name="index">int </param>
        /// <returns></returns>
        public bool InsertChild(ItemViewModel itemViewModel, int index)
        {
            IList<ItemViewModel> children = null;
            // Если категория не задана добавляем в базовый
            if (string.IsNullOrWhiteSpace(itemViewModel.GetItem().Category)
                || string.IsNullOrWhiteSpace(itemViewModel.GetItem().Category.Replace('\\', ' ')) || !Composite.IsCategorized)
            {
                children = this.Children;
            }
            else
            {
                // Заполняем категории
                var category = this.FindCategory(itemViewModel.GetItem().Category, true);
                children = category.Children;
            }

            // The index counts view entries, while index is a position in the parent's Children
            // list. The loop stops at the first plain item whose source position is at or after
            // index. For a category, it stops when the first item reached by following first
            // children down through nested categories is at or after index.
            int i = 0;
            if (children.Count != 0)
            {
                foreach (ItemViewModel child in children)
                {
                    // Проверяем, добавляем ли перед категорией.
                    if (!(child is Category))
                    {
                        if (itemViewModel.GetItem().Parent.Children.IndexOf(child.GetItem()) >= index)
                            break;
                        ++i;
                        continue;
                    }

                    var category = child as Category;

                    // ищем первый item категории
                    ItemViewModel lastItem = null;
                    // The walk descends only through first children, so a category whose first
                    // entry is an empty category leaves lastItem pointing at that category rather
                    // than at an item.
                    while (category.Children.Count > 0)
                    {
                        lastItem = category.Children[0];
                        if (!(lastItem is Category))
                            break;
                        category = lastItem as Category;
                    }
                    if (lastItem != null && lastItem.GetItem() != null
                        && itemViewModel.GetItem().Parent.Children.IndexOf(lastItem.GetItem()) >= index)
                        break;

                    ++i;
                }
            }

            // Returns false without inserting when an equal item already sits in the target list;
            // the caller then unsubscribes the unused view model.
            if (!ContainsItem(children, itemViewModel.GetItem()))
            {
                this.InsertNodeToCollection(children, itemViewModel, i);
                return true;
            }
            return false;
        }

        private void InsertNodeToCollection(IList<ItemViewModel> collection, ItemViewModel node, int index)
        {
            collection.Insert(index, node);
        }

        /// <summary>
        /// On insert child.
        /// по индексу
        /// </summary>
        /// <param name="item">IItem</param>
        /// <param name="index">index</param>
        private void OnInsertChild(IItem item, int index)
        {
            var child = ItemViewModel.CreateItemViewModel(item, this.OwnerTreeControl);
            if (!this.InsertChild(child, index))
            {
                child.UnsubscribeEvent();
                return;
            }
            child.BuildViewModel();
            // A node already mapped for this item sits in another list; it is detached and its map
            // entry replaced, so an item reaches the map only once it was actually inserted into the view.
            ItemViewModel oldChild;
            if (this._childNodes.TryGetValue(child.GetItem(), out oldChild))
            {
                var oldParentVm = oldChild.ParentViewModel;
                oldChild.UnsubscribeEvent();
                if (oldParentVm != null)
                    oldParentVm.Children.Remove(oldChild);
                else
                    this.Children.Remove(oldChild);
            }
            this._childNodes[child.GetItem()] = child;
        }

        /// <summary>
        /// On add child.
        /// </summary>
        /// <param name="child">IItemBase</param>
        private void OnAddChild(IItem child)
        {
            IList<ItemViewModel> children = null;

            ItemCompositeViewModel catVm = null;

            // Если категория не задана добавляем в базовый
            if (string.IsNullOrEmpty(child.Category)
                || string.IsNullOrWhiteSpace(child.Category.Replace('\\', ' ')) || !Composite.IsCategorized)
            {
                children = this.Children;
            }
            else
            {
                // Заполняем категории
                catVm = this.FindCategory(child.Category, true);
                children = catVm.Children;
            }

            // добавляем, если нет в списке по типу элемента
            if (!ContainsItem(children, child))
            {
                var childVm = ItemViewModel.CreateItemViewModel(child, this.OwnerTreeControl);
                // insert 
                this.AddNodeToCollection(children, childVm);
                // The child is built only after it has been attached to its list.
                childVm.BuildViewModel();
                _childNodes.Add(childVm.GetItem(), childVm);
            }
        }

        /// <summary>
        /// On remove child.
        /// </summary>
        /// <param name="item">IItemBase</param>
        private void OnRemoveChild(IItem item)
        {
            // The map entry is dropped first, even when the view node is later not found at either
            // level.
            if (this._childNodes.ContainsKey(item))
                this._childNodes.Remove(item);

            // Top-level nodes are tried first; only when none matches is the nested category tree
            // searched.
            if (this.RemoveItem(item))
                return;

            Category category = this.FindItemCategory(item);
            if (category == null)
                return;
            category.RemoveItem(item);

            // remove empty category
            while (category != null)
            {
                // удаляем категорию, если нет больше детей
                if (category.Children.Count != 0)
                    break;
                var parentcategory = category.ParentViewModel as Category;
                category.UnsubscribeEvent();

                if (parentcategory != null)
                    parentcategory.Children.Remove(category);
                else if (this.Children.Contains(category))
                    this.Children.Remove(category);

                category = parentcategory;
            }
        }

        /// <summary>
        /// Remove IItem
        /// </summary>
        /// <param name="item">IItem</param>
        /// <returns></returns>
        private bool RemoveItem(IItem item)
        {
            foreach (ItemViewModel model in this.Children)
            {
                if (model.IsItemEquals(item))
                {
                    // Отписываемся от событий, т.к. удаляем, чтоб избежать утечек памяти.
                    model.UnsubscribeEvent();
                    this.Children.Remove(model);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Поиск Item. (рекурсивный спуск по категориям)
        /// </summary>
        /// <param name="item">IItem for find</param>
        /// <returns>category, if not found - return null</returns>
        internal Category FindItemCategory(IItem item)
        {
            Category cat;
            foreach (var node in this.Children)
            {
                cat = node as Category;
                if (cat != null)
                {
                    if (ContainsItem(cat.Children, item))
                        return cat;
                    var findCat = cat.FindItemCategory(item);
                    if (findCat != null)
                        return findCat;
                }
            }
            return null;
        }

        /// <summary>
        /// Поиск категории по ее тексту.
        /// </summary>
        /// <param name="category">название категории.</param>
        /// <param name="needCreate">Создавать, если не найдена?</param>
        /// <returns>объект категории</returns>
        private Category FindCategory(string category, bool needCreate)
        {
            // A null or empty path returns null. In the other paths, backslash segments that are
            // blank are skipped, so "A\\\\B" and "A\\B" resolve to the same chain.
            if (string.IsNullOrEmpty(category))
                return null;
            IList<ItemViewModel> children = this.Children;
            Category categoryVm = null;
            var categories = category.Split('\\');
            foreach (var categoryString in categories)
            {
                if (!string.IsNullOrWhiteSpace(categoryString))
                {
                    // Segments match on exact Text at each level, so the same name under different
                    // parents gives separate categories.
                    categoryVm = children.OfType<Category>().FirstOrDefault(cat => cat.Text == categoryString);
                    if (categoryVm == null)
                    {
                        if (needCreate)
                        {
                            // Создаем при необходимости
                            categoryVm = new Category(this.OwnerTreeControl) { Text = categoryString };
                            // добавляем
                            this.AddNodeToCollection(children, categoryVm);
                        }
                        else
                            break;
                    }
                    children = categoryVm.Children;
                }
            }
            // When needCreate is false and a segment is missing, the deepest category found so far
            // is returned, or null when the first segment is missing.
            return categoryVm;
        }


        public void AddNodeToCollection(IList<ItemViewModel> collection, ItemViewModel node)
        {
            // Categories are always placed by comparison, whatever the tree's Sorting; items are
            // placed that way when the tree sorts ascending or descending or their parent is sorted.
            if (this.OwnerTreeControl.Sorting == SortOrder.ASCENDING || this.OwnerTreeControl.Sorting == SortOrder.DESCENDING ||
                node is Category ||
                (node.GetItem().Parent != null && node.GetItem().Parent.IsSorted))
            {
                int i = 0;
                foreach (ItemViewModel item in collection)
                {
                    int cmp;
                    // With no TableSorter, the comparison falls back from ItemSorter to
                    // NodeTextSorter to string.Compare on Text. A node goes after every entry that
                    // compares equal or lower (descending: equal or higher), so equal entries keep their arrival order; for
                    // example, with texts "a", "b", "b", "c", a new "b" lands at index 3.
                    if (this.OwnerTreeControl.TableSorter == null)
                        cmp = this.OwnerTreeControl.ItemSorter == null ? this.OwnerTreeControl.NodeTextSorter == null ? string.Compare(item.Text, node.Text) : this.OwnerTreeControl.NodeTextSorter.Compare(item.Text, node.Text) : this.OwnerTreeControl.ItemSorter.Compare(item.GetItem(), node.GetItem());
                    else
                        cmp = this.OwnerTreeControl.TableSorter.Compare(item, node);

                    if (this.OwnerTreeControl.Sorting == SortOrder.ASCENDING || node is Category || (node.GetItem().Parent != null && node.GetItem().Parent.IsSorted))
                    {
                        if (cmp > 0)
                            break;
                    }
                    else
                    {
                        if (cmp < 0)
                            break;
                    }

                    ++i;
                }
                this.InsertNodeToCollection(collection, node, i);
            }
            else
            {
                this.InsertNodeToCollection(collection, node, collection.Count);
            }
        }



        #endregion

    }
    #endregion
}
