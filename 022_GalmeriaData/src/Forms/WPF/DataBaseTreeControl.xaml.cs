/*
 * A WPF control that wraps an inner tree control to show a database hierarchy of domains, typed
 * sources (tables) and data objects. Most properties and events forward straight to the inner
 * tree. On top of that it adds its own visibility filter, an expand policy that stops at tables,
 * and removal of data objects with the Delete key. It also reorders items with up/down buttons by
 * swapping OrderNumber values, and can walk the visible nodes to build a sort table. AddRoot fills
 * the tree and installs the database manager's sort table first. On each selection change the
 * up/down buttons are re-enabled only when a single data object is selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;
using Galmeria.Studio.WPF.TreeControl.ViewModel;
using Galmeria.Utils;

namespace Galmeria.Data.Forms.WPF
{
    /// <summary>
    /// Interaction logic for DataBaseTreeControl.xaml
    /// </summary>
    public partial class DataBaseTreeControl
    {
        public static DataBaseTreeControl ContextMenuOwner = null;

        private IItem _rootItem;
        private Galmeria.Reflection.IItemType[] _types;
        /// <summary>
        /// The stored policy is applied only when TreeState is set, not at construction.
        /// </summary>
        private TreeState _treeState = TreeState.ExpandTable;

        private DataBaseViewType _viewType = DataBaseViewType.Default;
        private enum DataBaseViewType
        {
            Default,
            ByCategory
        }

        /// <summary>
        /// Only this constructor registers with DiagnosticsService. It chains to the constructor
        /// that takes types and isReadOnly, passing no type restriction.
        /// </summary>
        public DataBaseTreeControl()
            : this(false)
        {
            DiagnosticsService.AddRef(this);
        }

        public DataBaseTreeControl(bool isReadOnly)
            : this(null, isReadOnly)
        {
        }

        public ITreeControl TreeControl
        {
            get { return _treeControl; }
        }

        /// <summary>
        /// A null or empty types array shows every visible table; otherwise only tables whose data
        /// type is in the array pass DBVisiblityFilter. The up/down buttons start disabled until a
        /// selection qualifies.
        /// </summary>
        public DataBaseTreeControl(Galmeria.Reflection.IItemType[] types, bool isReadOnly)
        {
            InitializeComponent();
            IsReadOnly = isReadOnly;
            _types = types;
            VisibilityFilter = DBVisiblityFilter;

            _treeControl.SwapItemsEvent += OnSwapItems;

            TreeKeyDown += DataBaseTreeControlTreeKeyDown;

            _treeControl.SelectionChanged += TreeControlSelectionChanged;
            _upButton.IsEnabled = _downButton.IsEnabled = false;
        }

        private void TreeControlSelectionChanged(object sender, EventArgs e)
        {
            if (!CanMoveCurrent())
            {
                _upButton.IsEnabled = _downButton.IsEnabled = false;
                return;
            }
            _upButton.IsEnabled = _downButton.IsEnabled = true;
        }

        /// <summary>
        /// The swap is persisted only when the parent is a typed source. For example, order numbers
        /// 3 and 5 at the two indices become 5 and 3, and AcceptChanges then commits them.
        /// </summary>
        private static void OnSwapItems(object sender, Galmeria.Studio.WPF.TreeControl.TreeControl.SwapItemsEventArgs e)
        {
            // Swap value of the orderNumber
            IDataTypedSource dataTypedSource = e.Parent as IDataTypedSource;
            if (dataTypedSource == null) return;
            int value1 = dataTypedSource.DataObjects[e.Item1Index].OrderNumber;
            int value2 = dataTypedSource.DataObjects[e.Item2Index].OrderNumber;
            dataTypedSource.DataObjects[e.Item1Index].OrderNumber = value2;
            dataTypedSource.DataObjects[e.Item2Index].OrderNumber = value1;
            dataTypedSource.AcceptChanges();
        }

        public bool IsReadOnly
        {
            get { return _treeControl.IsReadOnly; } set { _treeControl.IsReadOnly = value; }
        }


        public bool ShowDbMgrButton
        {
            get { return _dbMgrBtn.IsVisible; }
            // Hidden keeps the button's layout space. The getter reports IsVisible, which is also
            // false while the control itself is not displayed.
            set { _dbMgrBtn.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// Raises AfterDbManager once ShowDataBaseManager returns, so owners can refresh.
        /// </summary>
        private void ShowDbMrg(object sender, EventArgs e)
        {
            DbModule.DataBaseManagerSrv.ShowDataBaseManager();
            OnAfterDbManager();
        }

        /// <summary>
        /// The constructor sets this to DBVisiblityFilter; assigning a new predicate replaces it.
        /// </summary>
        public Predicate<IItem> VisibilityFilter
        {
            get { return _treeControl.VisibilityFilter; }
            set { _treeControl.VisibilityFilter = value; }
        }
        public Predicate<IItem> Filter
        {
            get { return _treeControl.Filter; }
            set { _treeControl.Filter = value; }
        }


        public event KeyEventHandler TreeKeyDown
        {
            add { _treeControl.TreeKeyDown += value; }
            remove { _treeControl.TreeKeyDown -= value; }
        }
        public event EventHandler<EventArgs> SelectionChanged
        {
            add { _treeControl.SelectionChanged += value; }
            remove { _treeControl.SelectionChanged -= value; }
        }

        public TreeState TreeState
        {
            get
            {
                return _treeState;
            }
            set
            {
                _treeState = value;
                OnSetTreeState();
            }
        }
        /// <summary>
        /// Uses the same inner Filter as the Filter property, so setting one replaces the other.
        /// </summary>
        public Predicate<IItem> DataObjectFilter
        {
            get { return _treeControl.Filter; }
            set { _treeControl.Filter = value; }
        }
        public Galmeria.Reflection.IItemType[] Types
        {
            get { return _types; }
            set { _types = value; }
        }

        /// <summary>
        /// Guarded by the same rule that enables the buttons.
        /// </summary>
        private void UpButtonClick(object sender, EventArgs e)
        {
            if (!CanMoveCurrent()) return;
            _treeControl.MoveUpSelectedItem();
        }

        /// <summary>
        /// Exactly one item must be selected and it must be a data object. Domains, tables or a
        /// multi-selection disable moving.
        /// </summary>
        private bool CanMoveCurrent()
        {
            if (SelectedItems.Length != 1) return false;
            IDataObject dataObject = SelectedItems[0] as IDataObject;
            if (dataObject == null) return false;
            return true;
        }
        private void DownButtonClick(object sender, EventArgs e)
        {
            if (!CanMoveCurrent()) return;
            _treeControl.MoveDownSelectedItem();
        }

        private void DataBaseTreeControlTreeKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Each selected data object is removed through its own typed source with
                // confirmation. Non-data items in the selection are skipped.
                case Key.Delete:

                    foreach (IItem item in SelectedItems)
                    {
                        IDataObject target = item as IDataObject;
                        if (target == null) continue;
                        target.DataTypedSource.RemoveDataObjectWithConfirmation(target);
                    }
                    break;
            }
        }

        public IItem[] SelectedItems
        {
            get { return _treeControl.SelectedItems; }
        }
        /// <summary>
        /// The sort table comes from the database manager's sorter and is set before the root is
        /// added. In the Default view the tree is expanded with whatever ExpandFilter is current.
        /// The ByCategory branch adds the item returned by BuildCategory and does not expand.
        /// </summary>
        public void AddRoot(IItem item)
        {
            SortTable = DbModule.DataBaseManagerSrv.DbSorter.SortTable;
            _rootItem = item;
            switch (_viewType)
            {
                case DataBaseViewType.Default:
                    _treeControl.AddRoot(item);
                    ExpandAll();
                    break;

                case DataBaseViewType.ByCategory:
                    AddRootByCategory();
                    break;
            }
        }
        public ISortTableItem SortTable
        {
            get { return _treeControl.SortTable; }
            set { _treeControl.SortTable = value; }
        }
        private void AddRootByCategory()
        {
            IItem rootItem = BuildCategory();
            _treeControl.AddRoot(rootItem);
        }

        private IItem BuildCategory()
        {
            // Returns the stored root unchanged.
            return _rootItem;
        }

        /// <summary>
        /// Expands down to the tables before walking the view-model nodes. Only the descendants of
        /// each top-level node are added, not the top-level nodes themselves.
        /// </summary>
        internal void BuildSortTable(DbSortTableItem sortTableItem)
        {
            ExpandTable();
            foreach (ItemViewModel item in _treeControl.Nodes)
                BuildSortTable(item.Children, sortTableItem);
        }

        private void BuildSortTable(IEnumerable<ItemViewModel> collection, DbSortTableItem curSortTableItem)
        {
            foreach (ItemViewModel obj in collection)
            {
                ItemViewModel item = obj;
                if (item == null) continue;
                // The node kind follows the item: a category by default, a typed-source node for a
                // table, and a plain node for a data source. The later check wins, so an item that
                // is both a typed source and a data source gets a plain node.
                DbSortTableItem dbSortTableItem = new DbSortTableItemCategory();

                if (item.GetItem() is IDataTypedSource)
                    dbSortTableItem = new DbSortTableItemTypedSource();
                if (item.GetItem() is IDataSource) 
                    dbSortTableItem = new DbSortTableItem();


                dbSortTableItem.Text = dbSortTableItem.Name = item.Text;
                // Hidden nodes are not attached, but their descendants are still built under the
                // detached node, so the whole branch drops out of the sort table.
                if (item.IsVisible)
                {
                    curSortTableItem.Children.Add(dbSortTableItem);
                }

                // Recursion stops at tables, so data objects never enter the sort table.
                if (!(item.GetItem() is IDataTypedSource))
                    BuildSortTable(obj.Children, dbSortTableItem);
            }
        }
        private void ExpandTable()
        {
            // IsExpand is false only for typed sources, so with this filter the expansion opens
            // domains and sources but leaves tables closed.
            ExpandFilter = IsExpand;
            ExpandAll();
        }

        /// <summary>
        /// Gets or sets the expand filter.
        /// </summary>
        /// <value>The expand filter.</value>
        protected Predicate<IItem> ExpandFilter
        {
            get { return _treeControl.ExpandFilter; }
            set { _treeControl.ExpandFilter = value; }
        }

        private void ExpandAll()
        {
            _treeControl.ExpandAll();
        }
        private void OnSetTreeState()
        {
            // The ExpandTable case also replaces ExpandFilter, which stays in effect for later
            // ExpandAll calls, including the one in AddRoot.
            switch (this.TreeState)
            {
                case TreeState.CollapseAll:
                    CollapseAll();
                    break;
                case TreeState.ExpandTable:
                    ExpandTable();
                    break;
                case TreeState.ExpandAll:
                    ExpandAll();
                    break;
            }
        }

        private void CollapseAll()
        {
            _treeControl.CollapseAll();
        }

        protected virtual void DataBaseExplorerShowContextMenu(object sender, ShowContextMenuEventArgs e)
        {
        }

        /// <summary>
        /// The rules run in order. A data object in a table listed in AddIn.FiltredTables is hidden
        /// unless its ProductCode equals AddIn.ProductCode. A domain whose assembly is not visible
        /// is shown only when it has data sources. Without a types list, a table needs its data
        /// type visible and application-visible and the table itself visible. With a types list,
        /// only listed types pass, and the table's own Visible flag is not checked. Every other
        /// item is shown.
        /// </summary>
        private bool DBVisiblityFilter(IItem item)
        {

            IDataObject dataObject = item as IDataObject;
            if (dataObject != null)
                if (AddIn.FiltredTables.Contains(dataObject.DataTypedSource.Name))
                    if (dataObject.ProductCode != AddIn.ProductCode)
                    return false;

            IDataDomain dataDomain = item as IDataDomain;
            if (dataDomain != null)
            {
                if (!dataDomain.DataAssembly.Visible)
                    return dataDomain.DataSources.Count > 0;
            }
            IDataTypedSource dataTypedSource = item as IDataTypedSource;
            if (dataTypedSource != null)
            {
                if ((_types == null) || (_types.Length == 0))
                    return dataTypedSource.DataType.Visible && dataTypedSource.Visible && dataTypedSource.DataType.IsApplicationVisible;

                foreach (Galmeria.Reflection.IItemType type in _types)
                {
                    if (type == dataTypedSource.DataType)
                        return dataTypedSource.DataType.Visible && dataTypedSource.DataType.IsApplicationVisible;
                }
                return false;
            }
            return true;
        }

        private bool IsExpand(IItem item)
        {
            return !(item is IDataTypedSource);
        }

        internal void BeginAddNew()
        {
        }

        internal void EndAddNew()
        {
        }

        /// <summary>
        /// Raised only from ShowDbMrg.
        /// </summary>
        event EventHandler _afterDbManager;
        protected void OnAfterDbManager()
        {
            if (_afterDbManager != null) _afterDbManager(this, EventArgs.Empty);
        }

        public event EventHandler AfterDbManager
        {
            add { _afterDbManager += value; }
            remove { _afterDbManager -= value; }
        }

        public event EventHandler ItemClick
        {
            add { _treeControl.ItemClick += value; }
            remove { _treeControl.ItemClick -= value; }
        }

        public event EventHandler DblClick
        {
            add { _treeControl.DblClick += value; }
            remove { _treeControl.DblClick -= value; }
        }

        public void ClearTree()
        {
            _treeControl.ClearTree();
        }

        public List<IItem> RootList
        {
            get { return _treeControl.RootList; }
        }

        public void BeginUpdate()
        {
            _treeControl.BeginUpdate();
        }

        public void EndUpdate()
        {
            _treeControl.EndUpdate();
        }

        public Galmeria.Studio.Forms.IPropertyGridControl PropertyGrid
        {
            get { return _treeControl.PropertyGrid; }
            set { _treeControl.PropertyGrid = value; }
        }

        public void SelectItem(IItem item)
        {
            _treeControl.SelectItem(item);
        }

        /// <summary>Selects the first item of the type, depth first.</summary>
        public void SelectFirst(Type type)
        {
            var item = FindFirst(_treeControl.RootList, type);
            if (item != null)
                _treeControl.SelectItem(item);
        }

        /// <summary>
        /// Searches depth-first in pre-order: an item of the type is returned before its children
        /// are searched, and items that are not composites are leaves. For example, root A with
        /// children B and C, where only C matches, returns C.
        /// </summary>
        private static IItem FindFirst(IEnumerable<IItem> items, Type type)
        {
            foreach (var item in items)
            {
                if (type.IsInstanceOfType(item))
                    return item;
                var composite = item as IItemComposite;
                var found = composite != null ? FindFirst(composite.Children, type) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                // Disabled buttons are drawn at half opacity.
                button.Opacity = button.IsEnabled ? 1.0 : 0.5;
            }
        }

        public void OnFilterChanged()
        {
            _treeControl.OnFilterChanged();
        }

        public IEnumerable<T> GetItemsInSelected<T>() where T : class, IItem
        {
            return _treeControl.GetItemsInSelected<T>(true);
        }
    }
}
