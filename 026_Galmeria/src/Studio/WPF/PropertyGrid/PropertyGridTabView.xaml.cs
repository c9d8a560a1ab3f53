/*
 * A WPF control that shows the properties of one or more selected objects, either in a single
 * plain grid or in a TabControl of grids. Select and SelectObjects collect tab names from custom
 * property descriptors, and nested-object groups from PropertyTabsAttribute. With at most one tab
 * name and no groups, the plain grid becomes Content. Otherwise the tabs are rebuilt: one
 * PropertyGridView per tab name and one nested PropertyGridTabView per group. The first tab's grid
 * receives RefreshPropertyGrid calls. Value-changed handlers are stored and attached to every grid
 * that is built. A static per-type table remembers the selected tab across unloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Interaction logic for PropertyGridTabView.xaml
    /// </summary>
    public partial class PropertyGridTabView : UserControl, Galmeria.Studio.Forms.IPropertyGridControl
    {
        /// <summary>
        /// This is the grid that RefreshPropertyGrid forwards to. It is set only by Select or
        /// SelectObjects, so one of them must run first.
        /// </summary>
        private PropertyGridView _mainPropertyGrid;
        /// <summary>
        /// The single-grid view used when there are no tabs. The same instance is reused for every
        /// such selection.
        /// </summary>
        private PropertyGridView _propertyGrid = new PropertyGridView() { IsOnTab = false, Name = "_defaultGrid" };
        private TabControl _tabControl = new TabControl();
        /// <summary>
        /// The sole selected item, or the first of several. Its runtime type name is the key into
        /// the tab-index cache, and nested tabs build their toolbars from it.
        /// </summary>
        object _currentObject;
        /// <summary>
        /// All handlers added through PropertyValueChanged, kept so that grids created by later
        /// selections are wired to them as well.
        /// </summary>
        Galmeria.Studio.Forms.PropertyGridValueChangedEventHandler _propertyValueChanged;
        public PropertyGridTabView()
        {
            InitializeComponent();
        }
        public bool ShowToolStrip { get; set; }

        public PropertyGridView PropertyGrid
        {
            get { return _propertyGrid; }
        }

        public TabControl TabControl
        {
            get { return _tabControl; }
        }

        public bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// When false, no tabs are collected and Select always falls back to the plain grid.
        /// </summary>
        bool _isHaveTab = true;
        public bool IsHaveTab
        {
            get { return _isHaveTab; }
            set { _isHaveTab = value; }
        }

        /// <summary>
        /// The header used for tabs whose name is null or empty. The grid itself still filters on
        /// the original empty name.
        /// </summary>
        string _defaultTabName = "Общие свойства";
        public string DefaultTabName
        {
            get { return _defaultTabName; }
            set { _defaultTabName = value; }
        }

        /// <summary>
        /// A null item is ignored, and the previous display stays. For example, descriptors with
        /// tabs "" and "Layout" give two names and so a TabControl with two tabs. A single "" tab
        /// with no object groups gives the plain grid.
        /// </summary>
        public void Select(object selectedItem)
        {
            if (selectedItem == null)
                return;
            _currentObject = selectedItem;
            Dictionary<string, List<object>> tabsObjects = null;
            List<string> tabs = null;
            if (IsHaveTab)
            {
                tabs = CollectTabs(selectedItem);
                tabsObjects = CollectObjectTabs(new object[] { selectedItem });
            }
            // One or zero tab names alone do not force the plain grid. If object groups exist, the
            // tab path still runs, adding one named tab plus the group tabs.
            if (tabs == null || tabs.Count == 1 || tabs.Count == 0)
            {
                if (tabsObjects == null || tabsObjects.Count == 0)
                {
                    PropertyGrid.IsReadOnly = IsReadOnly;
                    PropertyGrid.Select(selectedItem);
                    Content = PropertyGrid;
                    _mainPropertyGrid = PropertyGrid;
                    return;
                }
            }
            // The index is read before Clear resets it, and it is restored below only if the new
            // tab set is large enough.
            int selectedIndex = TabControl.SelectedIndex;
            TabControl.Items.Clear();
            Content = TabControl;
            FillTabControl(tabs, selectedItem);
            FillObjectsTabControl(tabsObjects);

            // The first tab supplies the main grid, so refresh goes to it. This assumes at least
            // one tab was added.
            _mainPropertyGrid = FindInVisualTreeDown((TabControl.Items[0] as TabItem).Content as DependencyObject, typeof(PropertyGridView)) as PropertyGridView
                ?? ((TabControl.Items[0] as TabItem).Content is PropertyGridTabView ? ((PropertyGridTabView)(TabControl.Items[0] as TabItem).Content)._mainPropertyGrid : null);
            // This runs after FillObjectsTabControl, so a previous index that is still in range
            // overrides the cached per-type index applied there.
            if (selectedIndex < TabControl.Items.Count && selectedIndex >= 0)
            {
                TabControl.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// A depth-first, pre-order search through VisualTreeHelper children. It returns obj itself
        /// when it matches, otherwise the first matching descendant, and null when nothing
        /// reachable at call time matches. A Grid's Children are its visual children, so a grid
        /// added to one is found immediately.
        /// </summary>
        private static DependencyObject FindInVisualTreeDown(DependencyObject obj, Type type)
        {
            if (obj != null)
            {
                if (type.IsAssignableFrom(obj.GetType()))
                {
                    return obj;
                }
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = FindInVisualTreeDown(System.Windows.Media.VisualTreeHelper.GetChild(obj, i), type);
                    if (child != null)
                    {
                        return child;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Static, so it is shared by all instances. The key is the type name of the selected
        /// object and the value is the last selected tab index. It is written on Unloaded and read
        /// in FillObjectsTabControl.
        /// </summary>
        static Dictionary<string, int> _selectedTabCash = new Dictionary<string, int>();

        static Dictionary<string, int> SelectedTabCash { get { return _selectedTabCash; } }

        /// <summary>
        /// Works like Select, but for several objects. Tab names come from the first item only.
        /// typeDescriptor reaches the plain grid and the named-tab grids but not the object-group
        /// tabs. Unlike Select, the previously selected index is not restored here. A null array,
        /// or a null first item, leaves the display unchanged.
        /// </summary>
        public void SelectObjects(object[] selectedItems, Type typeDescriptor = null)
        {
            if (selectedItems == null || selectedItems[0] == null)
            {
                return;
            }
            _currentObject = selectedItems[0];
            Dictionary<string, List<object>> tabsObjects = null;
            List<string> tabs = null;
            if (IsHaveTab)
            {
                tabs = CollectTabs(selectedItems[0]);
                tabsObjects = CollectObjectTabs(selectedItems);
            }
            if (tabs == null || tabs.Count == 1 || tabs.Count == 0)
            {
                if (tabsObjects == null || tabsObjects.Count == 0)
                {
                    PropertyGrid.IsReadOnly = IsReadOnly;
                    PropertyGrid.SelectObjects(selectedItems, typeDescriptor);
                    Content = PropertyGrid;
                    _mainPropertyGrid = PropertyGrid;
                    return;
                }
            }
            TabControl.Items.Clear();
            Content = TabControl;
            // The whole array is passed, so each tab grid takes the SelectObjects branch.
            FillTabControl(tabs, selectedItems, typeDescriptor);
            FillObjectsTabControl(tabsObjects);

            _mainPropertyGrid = FindInVisualTreeDown((TabControl.Items[0] as TabItem).Content as DependencyObject, typeof(PropertyGridView)) as PropertyGridView
                ?? ((TabControl.Items[0] as TabItem).Content is PropertyGridTabView ? ((PropertyGridTabView)(TabControl.Items[0] as TabItem).Content)._mainPropertyGrid : null);
        }

        /// <summary>
        /// For every item and every property carrying PropertyTabsAttribute, the attribute's
        /// Application and ExceptApplication lists are checked against the current application
        /// type. Non-null reference values are then grouped by the attribute's ToString(). Only
        /// groups whose value count equals the number of selected items are returned. For example,
        /// with two items each holding a non-null "Style" object the group has 2 values and is
        /// kept. If one of the values is null, the group has 1 value and is dropped.
        /// </summary>
        private Dictionary<string, List<object>> CollectObjectTabs(object[] selectedItems)
        {
            Dictionary<string, List<object>> tabsObjects = new Dictionary<string, List<object>>();

            foreach (object item in selectedItems)
            {
                PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(item);
                foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
                {
                    PropertyTabsAttribute propertyTabsAttribute = propertyDescriptor.Attributes[typeof(PropertyTabsAttribute)] as PropertyTabsAttribute;
                    if (propertyTabsAttribute != null)
                    {
                        // An inclusion list: the property counts only if the current application
                        // type is listed.
                        if (propertyTabsAttribute.Application != null)
                        {
                            bool find = false;
                            foreach (ApplicationTypeEnum app in propertyTabsAttribute.Application)
                            {
                                if (app == (ApplicationTypeEnum)Galmeria.Reflection.EnumManager.GetValueForString(typeof(ApplicationTypeEnum), Galmeria.Studio.Utils.ApplicationInformation.AppType))
                                {
                                    find = true;
                                    break;
                                }
                            }
                            if (!find)
                            {
                                continue;
                            }
                        }
                        // An exclusion list: the property is skipped if the current application
                        // type is listed.
                        if (propertyTabsAttribute.ExceptApplication != null)
                        {
                            bool find = false;
                            foreach (ApplicationTypeEnum app in propertyTabsAttribute.ExceptApplication)
                            {
                                if (app == (ApplicationTypeEnum)Galmeria.Reflection.EnumManager.GetValueForString(typeof(ApplicationTypeEnum), Galmeria.Studio.Utils.ApplicationInformation.AppType))
                                {
                                    find = true;
                                    break;
                                }
                            }
                            if (find)
                            {
                                continue;
                            }
                        }
                        List<object> list = null;
                        // The group key is created before the value is read, so a group can exist
                        // with fewer entries than items. The count filter below removes such
                        // groups.
                        if (!tabsObjects.TryGetValue(propertyTabsAttribute.ToString(), out list))
                        {
                            list = new List<object>();
                            tabsObjects.Add(propertyTabsAttribute.ToString(), list);
                        }
                        object obj = propertyDescriptor.GetValue(item);
                        // Nulls and value types are left out, because each value becomes the
                        // selection of a nested grid.
                        if (obj != null && !(obj is ValueType))
                        {
                            list.Add(obj);
                        }
                    }
                }
            }
            Dictionary<string, List<object>> newTabsObjects = new Dictionary<string, List<object>>();
            foreach (KeyValuePair<string, List<object>> pair in tabsObjects)
            {
                if (pair.Value.Count == selectedItems.Length)
                {
                    newTabsObjects.Add(pair.Key, pair.Value);
                }
            }
            return newTabsObjects;
        }

        /// <summary>
        /// Gathers the distinct Tab values of the CustomPropertyDescriptor properties and ignores
        /// other descriptors. The default string sort puts null and empty names first, so the
        /// default-named tab leads. For example, {"Layout", "", "Data"} becomes {"", "Data",
        /// "Layout"}.
        /// </summary>
        private List<string> CollectTabs(object selectedItem)
        {
            Galmeria.Reflection.ObjectTypeDescriptor tyoeDescriptor = new Galmeria.Reflection.ObjectTypeDescriptor(selectedItem);
            List<string> tabs = new List<string>();
            foreach (System.ComponentModel.PropertyDescriptor descriptor in tyoeDescriptor.GetProperties())
            {
                Galmeria.Reflection.CustomPropertyDescriptor customDescriptor = descriptor as Galmeria.Reflection.CustomPropertyDescriptor;
                if (customDescriptor != null && tabs.IndexOf(customDescriptor.ItemProperty.Tab) == -1)
                {
                    tabs.Add(customDescriptor.ItemProperty.Tab);
                }
            }
            tabs.Sort();
            return tabs;
        }

        /// <summary>
        /// Builds one tab per name. Each grid filters on the raw tab name, gets the stored
        /// handlers, and is named "_propertyGrid" plus its index (0, 1, …).
        /// </summary>
        private void FillTabControl(IEnumerable<string> tabs, object selectedItem, Type typeDescriptor = null)
        {
            if (tabs == null)
                return;
            int i = 0;
            foreach (string tabName in tabs)
            {
                string name = string.IsNullOrEmpty(tabName) ? DefaultTabName : tabName;
                TabItem tabItem = new TabItem() { Header = name };
                PropertyGridView pGrid = new PropertyGridView() { PropertyTab = tabName, IsOnTab = true, IsReadOnly = IsReadOnly, Name = "_propertyGrid" + i };
                pGrid.PropertyValueChanged += _propertyValueChanged;
                // An object[] arrives only from SelectObjects, and Select passes a single object.
                if (selectedItem is object[])
                {
                    if (typeDescriptor == null)
                    {
                        pGrid.SelectObjects(selectedItem as object[]);
                    }
                    else
                    {
                        pGrid.SelectObjects(selectedItem as object[], typeDescriptor);
                    }
                }
                else
                {
                    pGrid.Select(selectedItem);
                }
                // Each tab's content is a Grid holding a position-saving control that targets this
                // whole view, followed by the property grid.
                System.Windows.Controls.Grid grid = new Grid();

                TabControl.Items.Add(tabItem);
                tabItem.Content = grid;

                Galmeria.Studio.WPF.SaveFormPosition.SaveFormPositionControl saveFormPosition =
                    new Studio.WPF.SaveFormPosition.SaveFormPositionControl("propertyGridTab",
                    Studio.WPF.SaveFormPosition.SaveTargetEnum.Control);
                saveFormPosition.TargetElement = this;
                grid.Children.Add(saveFormPosition);
                grid.Children.Add(pGrid);
                i++;
            }
        }

        /// <summary>
        /// Each group becomes a nested PropertyGridTabView, which collects its own tabs in turn, so
        /// groups can nest to any depth. After all tabs are added, the cached index for the current
        /// object's type is applied if it is in range.
        /// </summary>
        private void FillObjectsTabControl(Dictionary<string, List<object>> tabs, Type typeDescriptor = null)
        {
            if (tabs == null)
                return;
            int i = 0;
            foreach (KeyValuePair<string, List<object>> pair in tabs)
            {
                string name = string.IsNullOrEmpty(pair.Key) ? DefaultTabName : pair.Key;
                TabItem tabItem = new TabItem() { Header = name };
                PropertyGridTabView pGridTab = new PropertyGridTabView() { IsReadOnly = IsReadOnly, Name = "_propertyGridTab" + i };
                if (typeDescriptor == null)
                {
                    pGridTab.SelectObjects(pair.Value.ToArray());
                }
                else
                {
                    pGridTab.SelectObjects(pair.Value.ToArray(), typeDescriptor);
                }
                // The nested toolbar is built from this view's selected object, not from the
                // group's values.
                pGridTab.PropertyGrid.CreateToolbarItems(_currentObject);
                pGridTab.PropertyValueChanged += _propertyValueChanged;
                tabItem.Content = pGridTab;
                TabControl.Items.Add(tabItem);
                i++;
            }

            // This check runs after both fill methods have added their tabs, so the range test
            // covers named tabs and group tabs together.
            int index;
            if (!SelectedTabCash.TryGetValue(_currentObject.GetType().ToString(), out index))
            {
                return;
            }
            if (index >= 0 && index < TabControl.Items.Count)
            {
                TabControl.SelectedIndex = index;
            }
        }

        #region IPropertyGridControl Members

        public event Galmeria.Studio.Forms.PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            // Handlers attach to the plain grid and the tab grids that exist now, and are kept so
            // that the grids built by a later Select receive them too.
            add
            {
                _propertyValueChanged += value;
                PropertyGrid.PropertyValueChanged += value;
                foreach (Object item in TabControl.Items)
                {
                    Galmeria.Studio.Forms.IPropertyGridControl grid = FindInVisualTreeDown((item as TabItem).Content as DependencyObject, typeof(Galmeria.Studio.Forms.IPropertyGridControl))
                        as Galmeria.Studio.Forms.IPropertyGridControl;
                    if (grid != null)
                    {
                        grid.PropertyValueChanged += value;
                    }
                }
            }
            // Mirrors add. When a tab's content is itself a nested PropertyGridTabView, the search
            // returns that control directly, and the handler is then removed through its own
            // event.
            remove
            {
                _propertyValueChanged -= value;
                PropertyGrid.PropertyValueChanged -= value;
                foreach (Object item in TabControl.Items)
                {
                    Galmeria.Studio.Forms.IPropertyGridControl grid = FindInVisualTreeDown((item as TabItem).Content as DependencyObject, typeof(Galmeria.Studio.Forms.IPropertyGridControl))
                        as Galmeria.Studio.Forms.IPropertyGridControl;
                    if (grid != null)
                    {
                        grid.PropertyValueChanged -= value;
                    }
                }
            }
        }

        /// <summary>
        /// The setter goes through Select, so assigning null is ignored and the getter keeps
        /// returning the old object.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return _currentObject;
            }
            set
            {
                Select(value);
            }
        }

        public void RefreshPropertyGrid()
        {
            _mainPropertyGrid.RefreshPropertyGrid();
        }

        #endregion

        #region IViewForm Members

        /// <summary>
        /// Forwards to Select, so a tree item is shown in the same way as any other object.
        /// </summary>
        public void SelectObject(Galmeria.Reflection.IItemObject itemObject)
        {
            Select(itemObject);
        }

        #endregion
        /// <summary>
        /// Records the selected tab index under the current object's type name, replacing any
        /// earlier entry. The next FillObjectsTabControl for that type restores it.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (TabControl.SelectedItem != null)
            {
                string key = _currentObject.GetType().ToString();
                if (SelectedTabCash.ContainsKey(key))
                {
                    SelectedTabCash.Remove(key);
                }
                SelectedTabCash.Add(key, TabControl.SelectedIndex);
            }
        }
    }
}
