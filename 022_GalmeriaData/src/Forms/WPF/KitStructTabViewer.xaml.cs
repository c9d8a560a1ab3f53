/*
 * Shows a kit structure tree and a property grid for one selected item, in tabs. Edits from either
 * child control are saved back to the selected data object and then re-raised as this control's
 * PropertyChanged. Read-only and description settings are pushed to both children. The active tab
 * index lives in a static field, so every instance returns to the same tab on each selection.
 */
using System;
using System.Windows.Controls;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data.Forms.WPF
{
    /// <summary>
    /// Interaction logic for KitStructTabViewer.xaml
    /// </summary>
    public partial class KitStructTabViewer : UserControl, IDbPropertyCustomControl
    {
        private IDataObject _selectedDataObj;

        public KitStructTabViewer()
        {
            InitializeComponent();
            _kitStructViewer._treeControl.VisibilityFilter = ItemVisibilityFilter;
            // Both child controls share one handler, so any edit saves and notifies the same way.
            _propertyGrid.PropertyValueChanged += PropertyGridPropertyValueChanged;
            _kitStructViewer.PropertyChanged += PropertyGridPropertyValueChanged;
        }

        public Galmeria.Studio.Forms.IPropertyGridControl PropertyGrid
        {
            get
            {
                return _propertyGrid;
            }
        }

        private bool ItemVisibilityFilter(IItem obj) {
            // A tree item is hidden when a lookup on its runtime type, with inheritance enabled,
            // finds NotShowOnKitStructTabViewerAttribute.
            return obj.GetType().GetCustomAttributes(typeof (NotShowOnKitStructTabViewerAttribute), true).Length == 0;
        }

        private void PropertyGridPropertyValueChanged(object s, EventArgs eventArgs) {
            // Saving happens only when the selection was a data object; the notification is raised
            // either way.
            if (_selectedDataObj != null)
            {
                _selectedDataObj.SaveObject(_selectedDataObj.Object);
            }
            InvokePropertyChanged(EventArgs.Empty);
        }

        bool _isReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                _propertyGrid.IsReadOnly = value;
                _kitStructViewer.IsReadOnly = value;
            }
        }

        bool _showDescription;
        public bool ShowDescription
        {
            get
            {
                return _showDescription;
            }
            set
            {
                _showDescription = value;
                _propertyGrid.ShowDescription = value;
                _kitStructViewer.ShowDescription = value;
            }
        }

        public void SelectObject(IItemObject itemObject)
        {
            ((IDbPropertyCustomControl)_kitStructViewer).SelectObject(itemObject);
            _propertyGrid.Select(itemObject);
            // Items that are not IDataObject leave this null, so later edits raise PropertyChanged
            // without saving.
            _selectedDataObj = itemObject as IDataObject;
            // Restores the tab last chosen in any instance, because _lastSelectedTab is static and
            // shared.
            _tabControl.SelectedIndex = _lastSelectedTab;
        }

        #region IDbPropertyCustomControl Members

        public event EventHandler PropertyChanged;

        public void InvokePropertyChanged(EventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion

        private void _tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _lastSelectedTab = _tabControl.SelectedIndex;
        }
        static int _lastSelectedTab;
    }
}
