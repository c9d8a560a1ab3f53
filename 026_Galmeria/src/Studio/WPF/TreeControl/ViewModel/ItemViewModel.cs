/*
 * Wraps each tree item in a bindable view model for the tree control. CreateItemViewModel picks
 * the view model class. The constructor hooks the item's category and property events through weak
 * event managers, and the control's filter events directly. Item events come back through
 * ReceiveWeakEvent and are re-raised as this view model's PropertyChanged, so bindings refresh.
 * StartUpdate and EndUpdate form a nested, recursive batch that holds back HasChildren notices
 * until the outermost EndUpdate. Selection, expansion and visibility defer to the owning
 * TreeControl, which every view model shares.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Galmeria.Studio.Tree;
using Galmeria.Wpf;
using Galmeria.Wpf.WeekEventManagers;
using Galmeria.Utils;


namespace Galmeria.Studio.WPF.TreeControl.ViewModel
{
    /// <summary>
    /// Represents an item
    /// in the tree.
    /// </summary>
    public class ItemViewModel : INotifyPropertyChanged, IWeakEventListener
    {
        private readonly TreeControl _treeControl;

        // State information
        private bool _isExpanded;
        private bool _isSelected;
        private ItemCompositeViewModel _parentViewModel;
        private readonly ChildrenObservableCollection _children;
        private int _updateCount;

        #region Event Handler

        /// <summary>
        /// The weak event managers call this method. Returning true tells the manager the event was
        /// handled; an event from any other manager returns false.
        /// </summary>
        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CategoryChangedWeakEventManager))
            {
                ItemCategoryChanged(sender, e);
                return true;
            }
            if (managerType == typeof(PropertyChangedWeakEventManager))
            {
                ItemPropertyChanged(sender, e as PropertyChangedEventArgs);
                return true;
            }
            return false;
        }
        #endregion

        protected TreeControl OwnerTreeControl
        {
            get { return _treeControl; }
        }

        #region construction

        /// <summary>
        /// Composite items get the composite view model, so they can hold children. Every other
        /// item gets the plain one.
        /// </summary>
        public static ItemViewModel CreateItemViewModel(IItem child, TreeControl treeControl)
        {
            ItemViewModel result = null;
            var composite = child as IItemComposite;
            if (composite != null)
            {
                result = new ItemCompositeViewModel(composite, treeControl);
            }
            else
            {
                result = new ItemViewModel(child, treeControl);
            }
            return result;
        }

        /// <summary>
        /// Creates a new instance of the 
        /// <see cref="ItemViewModel"/> class.
        /// </summary>
        public ItemViewModel(IItem item, TreeControl treeControl)
        {
            // For a plain item, the as-cast passes null as the collection's owner.
            DiagnosticsService.AddRef(this);
            _children = new ChildrenObservableCollection(this as ItemCompositeViewModel);
            _children.CollectionChanged += ChildrenCollectionChanged;
            Item = item;
            // The tree control must be assigned before SubscribeEvent, because SubscribeEvent
            // attaches handlers to it.
            _treeControl = treeControl;
            SubscribeEvent();
        }

        #endregion // construction

        #region Update

        /// <summary>
        /// Начинает пакетную обработку.
        /// </summary>
        public void StartUpdate()
        {
            // Children are entered first and then this node, so a whole subtree goes into batch
            // mode together. Calls nest: two StartUpdate calls need two EndUpdate calls.
            foreach (ItemViewModel childViewModel in Children)
            {
                childViewModel.StartUpdate();
            }
            _updateCount++;
        }

        /// <summary>
        /// Заканчивает пакетную обработку.
        /// </summary>
        public void EndUpdate()
        {
            // For example, after two StartUpdate calls the counter is 2. The first EndUpdate only
            // lowers it to 1. The second lowers it to 0 and raises HasChildren once. At 0 the
            // counter stays at 0.
            if (_updateCount > 0)
            {
                _updateCount--;
                if (_updateCount == 0)
                {
                    OnEndUpdate();
                }
            }
            // The loop walks a copy of the children, so a change to Children during a child's
            // EndUpdate cannot break the enumeration. Children are visited even when this node's
            // counter was already 0.
            var children = new List<ItemViewModel>(Children);
            foreach (ItemViewModel childViewModel in children)
            {
                childViewModel.EndUpdate();
            }
        }

        /// <summary>
        /// Collection changes made during the batch raised nothing, so HasChildren is raised here
        /// once for all of them.
        /// </summary>
        protected virtual void OnEndUpdate()
        {
            NotifyHasChildrenChanged();
        }

        public bool IsInUpdate
        {
            get { return _updateCount != 0; }
        }

        private void ChildrenCollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!IsInUpdate)
                NotifyHasChildrenChanged();
        }

        private void NotifyHasChildrenChanged()
        {
            OnPropertyChanged("HasChildren");
            // The parent's HasChildren notice is raised as well.
            if (ParentViewModel != null)
            {
                ParentViewModel.OnPropertyChanged("HasChildren");
            }
        }
        #endregion

        #region Subscribe/Unsubscribe
        private void SubscribeEvent()
        {
            // An item-less view model hooks no events at all, and UnsubscribeEvent skips in the
            // same way.
            if (Item == null)
                return;
            CategoryChangedWeakEventManager.AddListener(Item, this);
            PropertyChangedWeakEventManager.AddListener(Item, this);
            _treeControl.FilterVisibilityChanged += TreeControlFilterVisibilityChanged;
            _treeControl.FilterChanged += TreeControlFilterChanged;
        }

        private void TreeControlFilterVisibilityChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsVisible");
        }

        private void TreeControlFilterChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsFiltered");
        }

        /// <summary>
        /// Reverses SubscribeEvent. The direct handlers on the tree control keep this object
        /// reachable from the control until they are removed here.
        /// </summary>
        protected internal virtual void UnsubscribeEvent()
        {
            if (Item == null)
                return;
            CategoryChangedWeakEventManager.RemoveListener(Item, this);
            PropertyChangedWeakEventManager.RemoveListener(Item, this);
            _treeControl.FilterVisibilityChanged -= TreeControlFilterVisibilityChanged;
            _treeControl.FilterChanged -= TreeControlFilterChanged;
        }
        #endregion

        private void ItemCategoryChanged(object sender, EventArgs e)
        {
            // When an item's category changes, its view model is moved to the item's position
            // among its model parent's children, under the nearest non-category ancestor. The
            // expansion of the parent and the selection are captured before removal so they can be
            // put back after reinsertion. If the item has no model parent (index -1), the view
            // model is only removed. Begin and EndCategoryChanged enclose the whole move on the
            // tree control.
            if (ParentViewModel == null)
                return;
            var parent = ParentItemCompositeViewModel;
            bool parentExpanded = ParentViewModel.IsExpanded;
            bool isSelected = IsSelected;
            var item = Item;
            if (item == null) return;
            int oldIndex = -1;
            if (item.Parent != null)
            {
                oldIndex = item.Parent.Children.IndexOf(item);
            }
            OwnerTreeControl.BeginCategoryChanged();
            ParentViewModel.Children.Remove(this);
            if (oldIndex != -1)
            {
                parent.InsertChild(this, oldIndex);
                IsSelected = isSelected;
                ParentViewModel.IsExpanded = parentExpanded;
            }
            OwnerTreeControl.EndCategoryChanged();
        }

        protected ItemCompositeViewModel ParentItemCompositeViewModel
        {
            get
            {
                if (ParentViewModel == null)
                    return null;
                // The getter recurses, so a chain of nested Category view models is skipped until
                // a non-category ancestor is found.
                if (ParentViewModel is Category)
                {
                    return ParentViewModel.ParentItemCompositeViewModel;
                }
                return ParentViewModel;
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The item's property name is forwarded as this object's own, so properties with the
            // same names, such as Text, refresh in bindings.
            OnPropertyChanged(e.PropertyName);
        }

        protected IItem Item { get; private set; }

        public virtual Color TextColor
        {
            // Colors are converted through CwColorConverter in both directions between the item's
            // color and the WPF Color.
            get { return CwColorConverter.Convert(Item.TextColor); }
            set { Item.TextColor = CwColorConverter.Convert(value); }
        }

        public virtual string Text
        {
            get { return Item.Text; }
            set { Item.Text = value; }
        }

        public virtual ImageSource Image
        {
            get
            {
                Enum img = Item.Image;
                // An expanded node shows ExpandedImage when the item has one. When both images are
                // null, Unknown is used.
                if(IsExpanded && Item.ExpandedImage != null)
                    img = Item.ExpandedImage;
                return GalvaRio.UI.Platform.Images.GetImage(
                    img ?? global::Studio.Wpf.Images.Unknown);
            }
        }

        #region Presentation Properties

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                    // Image depends on IsExpanded, so it is raised as well.
                    OnPropertyChanged("Image");
                }
                // Expanding a node also expands every ancestor, even when this node was already
                // expanded. Collapsing does not travel upward.
                if (_isExpanded)
                {
                    if (ParentViewModel != null)
                        ParentViewModel.IsExpanded = true;
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (value != _isSelected)
                {
                    // The tree control brackets each real selection change with StartSelection and
                    // EndSelection. Setting the same value does nothing.
                    OwnerTreeControl.StartSelection();
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                    OwnerTreeControl.ChangeSelection(this,_isSelected);
                    OwnerTreeControl.EndSelection();
                }
            }
        }

        public virtual bool IsVisible
        {
            get
            {
                // With no visibility filter, every item counts as visible.
                if (OwnerTreeControl.VisibilityFilter != null)
                {
                    if (!OwnerTreeControl.VisibilityFilter(Item))
                        return false;
                }
                return true;
            }
        }

        public virtual bool IsFiltered
        {
            get
            {
                // The item counts as filtered only when a filter is set and it returns true for
                // the item.
                if (OwnerTreeControl.Filter != null)
                {
                    if (OwnerTreeControl.Filter(Item))
                        return true;
                }
                return false;
            }
        }

        public bool HasChildren
        {
            get
            {
                // Only visible children count, so a node whose children are all hidden by the
                // filter reports false. An empty node also reports false.
                foreach (ItemViewModel child in Children)
                {
                    if (child.IsVisible)
                        return true;
                }
                return false;
            }
        }

        

        public bool IsChecked
        {
            get
            {
                // When check boxes are off, or the item is not ICheckable, the getter returns
                // false and the setter is ignored. The item is written only when the value
                // actually changes.
                if (!IsCheckable)
                    return false;
                return Checkable.IsChecked;
            }
            set
            {
                if (!IsCheckable)
                    return;
                if(value != Checkable.IsChecked)
                {
                    Checkable.IsChecked = value;
                }
            }
        }

        private ICheckable Checkable
        {
            get { return Item as ICheckable; }
        }

        public bool IsCheckable
        {
            get { return OwnerTreeControl.CheckBoxes && Item is ICheckable; }
        }

        public bool IsSelectionActive { get; set; }

        public ItemCompositeViewModel ParentViewModel
        {
            get
            {
                return _parentViewModel;
            }
            set
            {
                if (_parentViewModel != value)
                {
                    // Only a detach (non-null to null) tells the tree control to drop this node
                    // from the selection. A direct move from one parent to another does not.
                    if (_parentViewModel != null && value == null)
                        OwnerTreeControl.ChangeSelection(this, false);
                    _parentViewModel = value;
                }
            }
        }

        public ItemViewModel PrevNode
        {
            get
            {
                if (ParentViewModel == null)
                    return null;
                // Sibling lookup works by position in the parent's Children. The first node has no
                // previous sibling, and the last has no next one.
                int index = ParentViewModel.Children.IndexOf(this);
                if (index > 0)
                    return ParentViewModel.Children[index - 1];
                return null;
            }
        }

        public ItemViewModel NextNode
        {
            get
            {
                if (ParentViewModel == null)
                    return null;
                int index = ParentViewModel.Children.IndexOf(this);
                if (index < ParentViewModel.Children.Count - 1)
                    return ParentViewModel.Children[index + 1];
                return null;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var e = new PropertyChangedEventArgs(propertyName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        public string ContextMenu
        {
            get { return "MyContextMenu"; }
        }

        #endregion INotifyPropertyChanged Members

        #region Data

        public ObservableCollection<ItemViewModel> Children
        {
            get
            {
                return _children;
            }
        }
        #endregion
        
        #region IItem
        public virtual void BuildViewModel()
        {
        }

        public virtual List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return Item.GetMenuItems(isReadOnly);
        }

        public IItem GetItem()
        {
            return Item;
        }
        
        public Type GetItemType()
        {
            if (Item != null)
                return Item.GetType();
            return null;
        }

        /// <summary>
        /// IItem is an interface, so == here compares references.
        /// </summary>
        public bool IsItemEquals(IItem value)
        {
            return Item == value;
        }
        #endregion
    }
}
