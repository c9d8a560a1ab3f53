/*
 * Shows a repository's category tree in a WPF dialog, lists the items of the selected category,
 * and hands the user's pick back through DialogResult, UgoResult and SelectedItem. InitUgoBaseWnd
 * must run after construction and before the window is used, because Update reads _repository.
 * Selecting a tree node refills the "_ugoList" resource collection with that node's ChildrenTag
 * items and selects the first one, and that list selection enables the choose button. Category
 * path and item identity can be captured and restored, so a selection survives a rebuild of the
 * tree. The window subscribes to the shared sorter's SortTableChanged when it is created,
 * unsubscribes when it closes, and then asks UgoBase to save settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Data
{
    /// <summary>
    /// Interaction logic for UgoBaseWindow.xaml
    /// </summary>
    public partial class UgoBaseWindow : Window
    {
        private Acad.IUgoRepository _repository;

        public UgoBaseWindow()
        {
            InitializeComponent();
            // This subscription is paired with the removal in UgoBase_Closed.
            Acad.ToolwareModule.UgoFileService.UgoSorter.SortTableChanged += new EventHandler(dbSorter_SortTableChanged);
        }

        /// <summary>
        /// Update dereferences _repository, so the repository has to be assigned before that call.
        /// </summary>
        internal void InitUgoBaseWnd(Acad.IUgoRepository repository, UgoWindowFilterType filterType)
        {
            FilterType = filterType;
            _repository = repository;
            Update();
            _treeControl.ExpandAll();
        }

        bool _isBackable = false;
        /// <summary>
        /// Only changes the caption returned by CloseButtonName; it has no effect on closing
        /// behaviour.
        /// </summary>
        internal bool IsBackable
        {
            get { return _isBackable; }
            set { _isBackable = value; }
        }
        public bool IsUseUgoFilters
        {
            get { return Acad.ToolwareModule.UgoBase.IsUseUgoFilters; }
            set { Acad.ToolwareModule.UgoBase.IsUseUgoFilters = value; }
        }

        public bool IsUseDbFilters
        {
            get { return Acad.ToolwareModule.UgoBase.IsUseDbFilters; }
            // The selection is captured before RegenTree and Update rebuild the tree, and restored
            // afterwards. Restoring matches category names and item fields, so it still works when
            // the rebuilt nodes are new objects.
            set
            {
                Acad.ToolwareModule.UgoBase.IsUseDbFilters = value;
                var lastSelected = GetLastSelected();
                _repository.RegenTree();
                Update();
                SetLastSelected(lastSelected);
            }
        }

        /// <summary>
        /// How the window is filtered
        /// </summary>
        public UgoWindowFilterType FilterType { get; private set; }

        /// <summary>
        /// With FilterType None, both HasUgoFilter and HasDbFilter are false.
        /// </summary>
        public bool HasUgoFilter
        {
            get { return FilterType == UgoWindowFilterType.FromUgo; }
        }
        public bool HasDbFilter
        {
            get { return FilterType == UgoWindowFilterType.FromDB; }
        }

        public string CloseButtonName
        {
            get
            {
                if (IsBackable)
                    return "Назад";
                else
                    return "Закрыть";
            }
        }

        /// <summary>
        /// SelectedCategory is cleared first, so it stays null whenever an early return is taken.
        /// Only the first selected tree item is used, and nothing is listed while the list box has
        /// no ItemsSource.
        /// </summary>
        private void _treeControl_SelectionChanged(object sender, EventArgs e)
        {
            SelectedCategory = null;
            if (_treeControl.SelectedItems.Count() == 0)
                return;
            CatalogItem item = _treeControl.SelectedItems[0] as CatalogItem;
            if (item == null)
                return;
            if (_listBox.ItemsSource == null)
                return;
            

            // The shared resource collection is refilled in place rather than replaced, so the
            // list box stays bound to the same instance.
            UgoList ugos = (this.Resources["_ugoList"]) as UgoList;
            ugos.Clear();
            foreach (Acad.UgoItemData ugo in item.ChildrenTag)
            {
                ugos.Add(ugo);
            }
            // Selecting the first child raises _listBox_SelectionChanged, which enables the choose
            // button.
            if (item.ChildrenTag.Count > 0)
                _listBox.SelectedItem = item.ChildrenTag[0];
            SelectedCategory = item;
        }

        public ItemComposite SelectedCategory { get; private set; }

        /// <summary>
        /// Rebuilds the tree using the sorter's custom order. Selecting the first root fills the
        /// list through _treeControl_SelectionChanged; when Roots is empty, nothing is selected and
        /// the list is not refilled.
        /// </summary>
        private void Update()
        {
            _treeControl.ClearTree();
            _treeControl.SortTable = Acad.ToolwareModule.UgoFileService.UgoSorter.SortTable;
            _treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.Custom;
            foreach (CatalogItem node in _repository.Roots)
            {
                node.IsSorted = true;
                _treeControl.AddRoot(node);
            }
            if (_repository.Roots.Count > 0)
                _treeControl.SelectItem(_repository.Roots[0]);
            _treeControl.ExpandAll();
        }

        #region UGO Version
        private Acad.UgoItemData _selectedItem;
        private void _listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The button stays disabled unless exactly one item was added in this change. A pure
            // deselection has zero added items, so it clears _selectedItem.
            _chooseBtn.IsEnabled = false;
            System.Collections.IList items = e.AddedItems;
            if (items.Count != 1)
            {
                _selectedItem = null;
                return;
            }
            _selectedItem = (e.AddedItems[0] as Acad.UgoItemData);
            _chooseBtn.IsEnabled = (_selectedItem != null);
        }

        private void _listBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A hit test is used so that a double click on empty list space does not accept the
            // dialog.
            var hitItem = GetElementFromPoint(_listBox, e.GetPosition(_listBox)) as Acad.UgoItemData;
            if (hitItem != null)
            {
                _selectedItem = hitItem;
                DialogResult = true;
                UgoResult = UgoResultEnum.SEL_UGO;
                Close();
            }
        }

        /// <summary>
        /// Walks up the visual tree from the element under the point until ItemContainerGenerator
        /// maps a container to its data item. For example, a click on text inside an item template
        /// climbs to the ListBoxItem and returns its UgoItemData. Reaching the list box itself
        /// means no item was hit, so null is returned.
        /// </summary>
        private object GetElementFromPoint(ItemsControl box, Point point)
        {
            var element = box.InputHitTest(point) as DependencyObject;
            if (element == null)
                return null;
            while (true)
            {
                if (element == box)
                {
                    return null;
                }
                var item = box.ItemContainerGenerator.ItemFromContainer(element);
                if (!item.Equals(DependencyProperty.UnsetValue))
                    return item;
                element = VisualTreeHelper.GetParent(element);
            }
        }

        private void _closeBtn_Click(object sender, RoutedEventArgs e)
        {
            // UgoResult is left unchanged; callers should check DialogResult first.
            DialogResult = false;
            Close();
        }

        private void _chooseBtn_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            UgoResult = UgoResultEnum.SEL_UGO;
            Close();
        }

        internal Acad.UgoItemData SelectedItem
        {
            get { return _selectedItem; }
        }

        public enum UgoResultEnum
        {
            SEL_UGO,
            REPLACE_UGO
        }

        public enum UgoWindowFilterType
        {
            None,
            FromUgo,
            FromDB
        }

        /// <summary>
        /// Defaults to SEL_UGO, so a plain close also reports SEL_UGO.
        /// </summary>
        UgoResultEnum _ugoResult = UgoResultEnum.SEL_UGO;

        public UgoResultEnum UgoResult
        {
            get { return _ugoResult; }
            set { _ugoResult = value; }
        }
        #endregion UGO Version

        private void _addFileItem_Click(object sender, RoutedEventArgs e)
        {
            // After the wizard the repository is reloaded and the tree is rebuilt; the previous
            // selection is not restored.
            Acad.ToolwareModule.UgoFileService.ShowWizard();
            _repository.Reload();
            Update();
        }

        private void _reloadItem_Click(object sender, RoutedEventArgs e)
        {
            _repository.Reload();
            Update();
            _treeControl.ExpandAll();
        }

        private void _updateMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing without a selected item. Otherwise the item is reloaded by its file
            // name and name.
            if (SelectedItem == null)
                return;
            Acad.ToolwareModule.UgoBase.ReloadUgo(SelectedItem.Data.FileName, SelectedItem.Data.UgoName);
        }

        private void _replaceUgoMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is not checked here, so the caller can receive REPLACE_UGO with a null
            // SelectedItem.
            DialogResult = true;
            UgoResult = UgoResultEnum.REPLACE_UGO;
            Close();
        }

        #region work with last selected
        
        internal void SetLastSelected(Acad.UgoBaseComponent.LastSelectedData lastSelected)
        {
            // The path is copied because SelectTreeItem consumes its list with RemoveAt. Selecting
            // the tree node refills the list box, and only then can SelectUgoDataItem find the
            // item.
            SelectTreeItem(new List<string>(lastSelected.CategoryName), _treeControl.RootList);
            SelectUgoDataItem(lastSelected);
        }

        internal Acad.UgoBaseComponent.LastSelectedData GetLastSelected()
        {
            Acad.UgoBaseComponent.LastSelectedData lastSelected = new Acad.UgoBaseComponent.LastSelectedData();
            // The category path is root-first. The item fields are filled only when an item is
            // selected and otherwise keep their defaults.
            lastSelected.CategoryName = GetSelectedCategory();

            if (SelectedItem != null)
            {
                lastSelected.UgoTypeId = SelectedItem.Data.UgoTypeId;
                lastSelected.UgoName = SelectedItem.Data.UgoName;
                lastSelected.FileName = SelectedItem.Data.FileName;
            }
            return lastSelected;
        }
        
        private void SelectUgoDataItem(Acad.UgoBaseComponent.LastSelectedData lastSelected)
        {
            // Returns when no tree node is selected or the list is empty. Otherwise selects the
            // first matching item and scrolls it into view.
            if (_treeControl.SelectedItems.Count() == 0)
                return;
            if (_listBox.Items.Count == 0)
                return;

            foreach (var item in _listBox.Items)
            {
                var ugoItem = item as Acad.UgoItemData;
                if ((ugoItem != null) && (IsSame(ugoItem, lastSelected)))
                {
                    _listBox.SelectedItem = item;
                    _listBox.ScrollIntoView(_listBox.SelectedItem);
                    break;
                }
            }
        }

        private bool IsSame(Acad.UgoItemData ugoItem, Galmeria.Acad.UgoBaseComponent.LastSelectedData lastSelected)
        {
            // An item matches only when type id, name and file name are all equal.
            if (ugoItem.Data.UgoTypeId == lastSelected.UgoTypeId)
                if (ugoItem.Data.UgoName == lastSelected.UgoName)
                    if (ugoItem.Data.FileName == lastSelected.FileName)
                        return true;
            return false;
        }

        /// <summary>
        /// Consumes the path one level at a time, matching nodes by Text. For example, with
        /// ["A","B"] the code finds root "A", shortens the list to ["B"], recurses into A's
        /// children and selects "B".
        /// </summary>
        private void SelectTreeItem(List<string> categoryName, IEnumerable<IItem> rootList)
        {
            if (categoryName.Count == 0)
                return;

            var name = categoryName[0];
            foreach (ItemComposite node in rootList)
            {
                if (node.Text != name)
                    continue;
                if (categoryName.Count == 1)
                {
                    _treeControl.SelectItem(node);
                    return;
                }
                else
                {
                    categoryName.RemoveAt(0);
                    SelectTreeItem(categoryName, node.Children);
                }
            }
        }

        internal List<string> GetSelectedCategory()
        {
            if (SelectedCategory == null)
                return new List<string>();

            // Collected leaf-first by climbing Parent links, then reversed. For example, "C" under
            // "B" under root "A" gives C,B,A, which becomes A,B,C.
            List<string> categoryName = new List<string>();
            categoryName.Add(SelectedCategory.Text);
            ItemComposite itemComposite = SelectedCategory.Parent as ItemComposite;
            while (itemComposite != null)
            {
                categoryName.Add(itemComposite.Text);
                itemComposite = itemComposite.Parent as ItemComposite;
            }
            categoryName.Reverse();
            return categoryName;
        }

        #endregion work with last selected

        private void _sortUgoMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Acad.ToolwareModule.UgoFileService.EditUgoCategoriesOrder();
        }

        private void dbSorter_SortTableChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt only when the user answers Yes, and the current selection is not
            // restored.
            var button = GalvaRio.Utils.MessageBox.Show("Изменились настройки сортировки. Перестроить отображение?", "Сортировка", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question);
            if (button == BvDialogResult.Yes)
            {
                Update();
                _treeControl.ExpandAll();
            }
        }

        private void UgoBase_Closed(object sender, EventArgs e)
        {
            // A new delegate over the same target and method compares equal to the one added in
            // the constructor, so this removal succeeds.
            Acad.ToolwareModule.UgoFileService.UgoSorter.SortTableChanged -= new EventHandler(dbSorter_SortTableChanged);
            // сохраняем настройки пользователя
            Acad.ToolwareModule.UgoBase.OnNeedSave();
        }

        /// <summary>
        /// Закрывает диалоговое окно
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UgoBase_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, so a modal ShowDialog call returns
            // false.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }

    /// <summary>
    /// Gives the generic collection a named, non-generic type; _treeControl_SelectionChanged casts
    /// the "_ugoList" resource to this type.
    /// </summary>
    class UgoList : ObservableCollection<Acad.UgoItemData>
    {
        public UgoList():base(){}
    }
}
