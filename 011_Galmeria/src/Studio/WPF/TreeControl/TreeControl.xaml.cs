/*
 * Shows IItem roots as a WPF tree of ItemViewModel nodes and serves as an ITreeControl. It keeps
 * two root lists side by side: the IItem list, and the TreeViewData of view models bound to the
 * TreeView. Every root method changes both lists so they stay in the same order. The view models
 * call StartSelection, ChangeSelection and EndSelection, and the control groups these calls so
 * that the property grid and SelectionChanged update once, at the end of a group that changed
 * something. Moving, expanding and selecting by item or by path all walk the view model tree.
 * Filters, sorters and flags are stored here for the view models to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl.ViewModel;

namespace Galmeria.Studio.WPF.TreeControl
{
    /// <summary>
    /// WPF tree of IItem roots: builds ItemViewModels, keeps the selection, sorting and filters the view models ask for.
    /// </summary>
    public partial class TreeControl : UserControl, ITreeControl
    {
        /// <summary>
        /// Registered as a dependency property with a default of true, so XAML can bind it; the
        /// other flags are plain properties.
        /// </summary>
        public static readonly DependencyProperty ShowItemImageProperty =
            DependencyProperty.Register("ShowItemImage", typeof(bool), typeof(TreeControl), new PropertyMetadata(true));

        /// <summary>
        /// The view models bound to the tree, kept in the same order as _rootItems.
        /// </summary>
        private readonly TreeViewData _roots = new TreeViewData();
        private readonly List<IItem> _rootItems = new List<IItem>();
        /// <summary>
        /// Selected view models in the order they were selected; SelectedItem comes from the first
        /// of these that has an item.
        /// </summary>
        private readonly List<ItemViewModel> _selected = new List<ItemViewModel>();
        /// <summary>
        /// How deeply StartSelection calls are nested; the event can fire only when EndSelection
        /// brings this back to zero.
        /// </summary>
        private int _selectionCount;
        /// <summary>
        /// Set only when the selected set really changed, so a group of calls that changed nothing
        /// raises no event.
        /// </summary>
        private bool _selectionChanged;
        /// <summary>
        /// While true, EndSelection holds back SelectionChanged; EndCategoryChanged raises it
        /// afterwards if needed.
        /// </summary>
        private bool _inCategoryChange;
        private Predicate<IItem> _filter;
        private Predicate<IItem> _visibilityFilter;
        private IPropertyGridControl _propertyGrid;

        public TreeControl()
        {
            InitializeComponent();
            _treeView.ItemsSource = _roots;
            Sorting = SortOrder.NONE;
        }

        #region Events

        public event EventHandler<EventArgs> SelectionChanged;
        public event EventHandler FilterChanged;
        public event EventHandler FilterVisibilityChanged;
        public event EventHandler PropertyGridChanged;
        public event EventHandler DblClick;
        public event EventHandler ItemClick;
        public event EventHandler<EventArgs> AfterCheck;
        public event KeyEventHandler TreeKeyDown;
        public event EventHandler<SwapItemsEventArgs> SwapItemsEvent;

        /// <summary>Items dragged onto a target item of the tree.</summary>
        public class DragAndDropEventArgs : EventArgs
        {
            public DragAndDropEventArgs(IItem targetItem, IItem[] dragedItem)
            {
                TargetItem = targetItem;
                DragedItem = dragedItem;
            }

            public IItem TargetItem { get; private set; }

            public IItem[] DragedItem { get; private set; }
        }

        /// <summary>Two children of Parent changed places (indexes in Parent.Children).</summary>
        public class SwapItemsEventArgs : EventArgs
        {
            public SwapItemsEventArgs(IItemComposite parent, int item1Index, int item2Index)
            {
                Parent = parent;
                Item1Index = item1Index;
                Item2Index = item2Index;
            }

            public IItemComposite Parent { get; private set; }
            public int Item1Index { get; private set; }
            public int Item2Index { get; private set; }
        }

        #endregion

        #region Properties

        public SortOrder Sorting { get; set; }
        public IComparer<IItem> ItemSorter { get; set; }
        public IComparer<string> NodeTextSorter { get; set; }
        public IComparer<ItemViewModel> TableSorter { get; set; }
        public ISortTableItem SortTable { get; set; }
        public bool CheckBoxes { get; set; }
        public bool ShowColapseChildrenButton { get; set; }
        public bool EditTextOnF2 { get; set; }
        public bool IsReadOnly { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        public Predicate<IItem> ExpandFilter { get; set; }

        public bool ShowItemImage
        {
            get { return (bool)GetValue(ShowItemImageProperty); }
            set { SetValue(ShowItemImageProperty, value); }
        }

        /// <summary>True marks an item as filtered.</summary>
        public Predicate<IItem> Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                // Every assignment raises FilterChanged, even if the same predicate is assigned
                // again.
                OnFilterChanged();
            }
        }

        /// <summary>False hides an item.</summary>
        public Predicate<IItem> VisibilityFilter
        {
            get { return _visibilityFilter; }
            set
            {
                _visibilityFilter = value;
                // Like Filter, every assignment raises its event.
                if (FilterVisibilityChanged != null) FilterVisibilityChanged(this, EventArgs.Empty);
            }
        }

        public IPropertyGridControl PropertyGrid
        {
            get { return _propertyGrid; }
            set
            {
                _propertyGrid = value;
                if (PropertyGridChanged != null) PropertyGridChanged(this, EventArgs.Empty);
            }
        }

        public List<IItem> RootList
        {
            get { return _rootItems; }
        }

        public IEnumerable<ItemViewModel> Nodes
        {
            get { return _roots; }
        }

        public bool HasVisibleRoots
        {
            get { return _roots.Any(r => r.IsVisible); }
        }

        public IItem[] SelectedItems
        {
            // View models with no item are skipped, so this can hold fewer entries than _selected.
            get { return _selected.Where(s => s.GetItem() != null).Select(s => s.GetItem()).ToArray(); }
        }

        public IItem[] SelectedItemList
        {
            get { return SelectedItems; }
        }

        public IItem SelectedItem
        {
            // Null when no selected node has an item.
            get { return SelectedItems.FirstOrDefault(); }
            set { SelectItem(value); }
        }

        public string SelectedItemPath
        {
            get
            {
                // Walks up from the first selected node and inserts each Text at the front, so the
                // path reads from the root down. For example, node B under root A gives "A,B".
                // With no selection it is an empty string. SelectItemByPath reads the same format.
                var selected = _selected.FirstOrDefault();
                var texts = new List<string>();
                for (var node = selected; node != null; node = node.ParentViewModel)
                    texts.Insert(0, node.Text);
                return string.Join(",", texts.ToArray());
            }
        }

        #endregion

        #region Roots

        public void AddRoot(IItem item)
        {
            // Both lists get the item, which keeps them in step.
            _rootItems.Add(item);
            _roots.AddRoot(item, this);
        }

        public void InsertRoot(int index, IItem item)
        {
            _rootItems.Insert(index, item);
            _roots.InsertRoot(index, item, this);
        }

        public void AddRootAfter(IItem root, IItem addAfter)
        {
            // If addAfter isn't a root, IndexOf returns -1 and the new root goes first in
            // _rootItems.
            int index = _rootItems.IndexOf(addAfter);
            _rootItems.Insert(index + 1, root);
            _roots.AddRootAfter(root, addAfter, this);
        }

        public void RemoveRoot(IItem item)
        {
            _rootItems.Remove(item);
            _roots.RemoveRoot(item);
        }

        public void ClearTree()
        {
            _rootItems.Clear();
            _roots.Clear();
            // The event is raised only if something was selected, so clearing an empty selection
            // raises nothing.
            if (_selected.Count == 0) return;
            _selected.Clear();
            OnSelectionChanged();
        }

        public void ReloadTree()
        {
            // Copies the roots first, because ClearTree empties the list that is being walked.
            var roots = _rootItems.ToList();
            ClearTree();
            foreach (var root in roots)
                AddRoot(root);
        }

        public void BeginUpdate()
        {
            // Calls StartUpdate on every root view model; EndUpdate calls EndUpdate on each.
            foreach (var root in _roots) root.StartUpdate();
        }

        public void EndUpdate()
        {
            foreach (var root in _roots) root.EndUpdate();
        }

        #endregion

        #region Moving

        public void MoveUpItem(IItem item)
        {
            MoveItem(item, true);
        }

        public void MoveDownItem(IItem item)
        {
            MoveItem(item, false);
        }

        /// <summary>
        /// Roots move among the roots; a child changes places with its neighbour in its parent's Children and
        /// SwapItemsEvent tells the owner which two indexes were swapped.
        /// </summary>
        public void MoveItem(IItem item, bool moveUp)
        {
            if (item == null) return;
            if (_rootItems.Contains(item))
            {
                // Example: with roots A, B, C, moving C up turns index 2 into 1, giving A, C, B.
                // Moving A up gives -1, and nothing changes.
                int rootIndex = _rootItems.IndexOf(item);
                int newRootIndex = moveUp ? rootIndex - 1 : rootIndex + 1;
                if (newRootIndex < 0 || newRootIndex >= _rootItems.Count) return;
                _rootItems.RemoveAt(rootIndex);
                _rootItems.Insert(newRootIndex, item);
                // The view model list is moved by the same step, so it stays in line with
                // _rootItems.
                _roots.MoveItem(item, moveUp);
                return;
            }
            // An item that isn't a root moves within its parent's Children.
            var parent = item.Parent;
            if (parent == null) return;
            int index = parent.Children.IndexOf(item);
            int newIndex = moveUp ? index - 1 : index + 1;
            // index < 0 covers an item its parent doesn't list; the other checks stop a move past
            // either end.
            if (index < 0 || newIndex < 0 || newIndex >= parent.Children.Count) return;
            parent.Children.RemoveAt(index);
            parent.Children.Insert(newIndex, item);
            // Subscribers get the old and new index; for example, moving the third child up
            // reports 2 and 1.
            if (SwapItemsEvent != null) SwapItemsEvent(this, new SwapItemsEventArgs(parent, index, newIndex));
            // Selecting the item again keeps it selected after its place in Children has changed.
            SelectItem(item);
        }

        public void MoveUpSelectedItem()
        {
            MoveItem(SelectedItem, true);
        }

        public void MoveDownSelectedItem()
        {
            MoveItem(SelectedItem, false);
        }

        #endregion

        #region Expanding

        public void ExpandAll()
        {
            // int.MaxValue as the level count means there is no depth limit.
            SetExpanded(_roots, true, int.MaxValue);
        }

        public void CollapseAll()
        {
            SetExpanded(_roots, false, int.MaxValue);
        }

        public void ExpandRoot()
        {
            // One level only, so just the roots are expanded.
            SetExpanded(_roots, true, 1);
        }

        /// <summary>Expands the nodes of the first <paramref name="level"/> levels.</summary>
        public void ExpandLevel(int level)
        {
            SetExpanded(_roots, true, level);
        }

        public void ExpandSelected()
        {
            foreach (var node in _selected) node.IsExpanded = true;
        }

        private void SetExpanded(IEnumerable<ItemViewModel> nodes, bool expanded, int levels)
        {
            // Each recursion lowers levels by one and stops at zero. For example, level 2 expands
            // the roots and their children but not the grandchildren.
            if (levels <= 0) return;
            foreach (var node in nodes)
            {
                // When expanding, a node that ExpandFilter rejects is skipped together with its
                // whole subtree; collapsing ignores the filter.
                if (expanded && ExpandFilter != null && node.GetItem() != null && !ExpandFilter(node.GetItem()))
                    continue;
                node.IsExpanded = expanded;
                SetExpanded(node.Children, expanded, levels - 1);
            }
        }

        #endregion

        #region Selection

        public void SelectItem(IItem item)
        {
            if (item == null)
            {
                // A null item clears the selection inside one group of calls, so SelectionChanged
                // fires at most once however many nodes are deselected.
                StartSelection();
                // Loops over a copy, because ChangeSelection removes nodes from _selected when
                // they are deselected.
                foreach (var node in _selected.ToArray()) node.IsSelected = false;
                EndSelection();
                return;
            }
            var found = Find(_roots, item);
            // An item that isn't in the tree is ignored, and the current selection stays.
            if (found == null) return;
            // Expands every ancestor so the selected node can be seen.
            for (var parent = found.ParentViewModel; parent != null; parent = parent.ParentViewModel)
                parent.IsExpanded = true;
            found.IsSelected = true;
        }

        /// <summary>Selects the item whose Text path from its root (comma separated) is given.</summary>
        public void SelectItemByPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            IEnumerable<ItemViewModel> level = _roots;
            ItemViewModel node = null;
            // Each comma-separated part must match a node's Text at the next level down. The first
            // match is taken, and any miss stops without selecting anything. For example, "A,B"
            // finds root A and then its child B.
            foreach (var text in path.Split(','))
            {
                node = level.FirstOrDefault(n => n.Text == text);
                if (node == null) return;
                level = node.Children;
            }
            // Going through SelectItem also expands the node's ancestors.
            if (node.GetItem() != null) SelectItem(node.GetItem());
        }

        public void SelectFirst()
        {
            // Only a visible root is chosen.
            var first = _roots.FirstOrDefault(r => r.IsVisible);
            if (first != null) first.IsSelected = true;
        }

        /// <summary>The selected items and all their descendants.</summary>
        public List<IItem> GetItemsInSelected()
        {
            var result = new List<IItem>();
            foreach (var node in _selected) Collect(node, result);
            return result;
        }

        /// <summary>The selected items of type T; with withChildren also their descendants of type T.</summary>
        public IEnumerable<T> GetItemsInSelected<T>(bool withChildren = true) where T : class, IItem
        {
            // Without children, only the selected nodes' own items are used; OfType drops any
            // nulls.
            var items = withChildren ? GetItemsInSelected() : _selected.Select(n => n.GetItem()).ToList();
            return items.OfType<T>().ToList();
        }

        private static void Collect(ItemViewModel node, List<IItem> result)
        {
            // An item reached twice, such as a selected node inside another selected node's
            // subtree, is added only once.
            if (node.GetItem() != null && !result.Contains(node.GetItem())) result.Add(node.GetItem());
            foreach (var child in node.Children) Collect(child, result);
        }

        private static ItemViewModel Find(IEnumerable<ItemViewModel> nodes, IItem item)
        {
            foreach (var node in nodes)
            {
                // Depth first, and the first match wins; IsItemEquals decides what counts as the
                // item.
                if (node.IsItemEquals(item)) return node;
                var found = Find(node.Children, item);
                if (found != null) return found;
            }
            return null;
        }

        internal void StartSelection()
        {
            // Calls may nest, and each one needs a matching EndSelection.
            _selectionCount++;
        }

        /// <summary>
        /// Keeps the selected view models. In Single mode a new selection clears the others; OneLayerSelect keeps them
        /// while Ctrl is held and the new node shares their parent.
        /// </summary>
        internal void ChangeSelection(ItemViewModel node, bool isSelected)
        {
            // Deselecting just removes the node, and marks a change only if the node was in the
            // list.
            if (!isSelected)
            {
                if (_selected.Remove(node)) _selectionChanged = true;
                return;
            }
            // Selecting a node that is already selected changes nothing.
            if (_selected.Contains(node)) return;
            // Example: in OneLayerSelect with Ctrl held, siblings B and C stay selected together.
            // Selecting a node under a different parent, or selecting without Ctrl, clears the
            // others. An empty selection always passes the All check.
            bool keep = SelectionMode == SelectionModeEnum.OneLayerSelect
                        && (Keyboard.Modifiers & ModifierKeys.Control) != 0
                        && _selected.All(s => s.ParentViewModel == node.ParentViewModel);
            if (!keep)
            {
                // _selected is cleared before the other nodes are deselected, so any
                // ChangeSelection(false) that follows finds nothing to remove.
                var others = _selected.ToArray();
                _selected.Clear();
                foreach (var other in others) other.IsSelected = false;
            }
            _selected.Add(node);
            _selectionChanged = true;
        }

        internal void EndSelection()
        {
            // Decrements first, and fires only at the outermost EndSelection, when something
            // changed and no category move is in progress.
            if (--_selectionCount > 0 || !_selectionChanged || _inCategoryChange) return;
            OnSelectionChanged();
        }

        /// <summary>A node moving to another category leaves and re-enters the tree: no selection event meanwhile.</summary>
        internal void BeginCategoryChanged()
        {
            _inCategoryChange = true;
        }

        internal void EndCategoryChanged()
        {
            _inCategoryChange = false;
            // Raises the held-back event once the move has finished.
            if (_selectionChanged) OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            // Cleared first, so a handler that changes the selection can flag a new change.
            _selectionChanged = false;
            // The property grid shows the first selected item, or nothing.
            if (_propertyGrid != null) _propertyGrid.SelectedObject = SelectedItem;
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        public void OnFilterChanged()
        {
            if (FilterChanged != null) FilterChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Handlers

        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DblClick != null) DblClick(this, EventArgs.Empty);
        }

        private void TreeViewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ItemClick != null) ItemClick(this, EventArgs.Empty);
        }

        private void TreeViewKeyDown(object sender, KeyEventArgs e)
        {
            if (TreeKeyDown != null) TreeKeyDown(this, e);
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            if (AfterCheck != null) AfterCheck(this, EventArgs.Empty);
        }

        /// <summary>The context menu is the selected node's menu items.</summary>
        private void TreeViewContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var node = _selected.FirstOrDefault();
            var menu = _treeView.ContextMenu;
            // The menu is rebuilt each time it opens, from the first selected node.
            menu.Items.Clear();
            if (node == null)
            {
                // Setting Handled to true keeps an empty menu from opening.
                e.Handled = true;
                return;
            }
            var items = SelectedItems.ToList();
            // The node's menu items are built with IsReadOnly, and each one is given every
            // selected item, so a command can act on a multi-selection.
            foreach (var menuItem in node.GetMenuItems(IsReadOnly))
                menu.Items.Add(MenuConverter.CreateMenuItem(menuItem, items, this));
            if (menu.Items.Count == 0) e.Handled = true;
        }

        #endregion
    }
}
