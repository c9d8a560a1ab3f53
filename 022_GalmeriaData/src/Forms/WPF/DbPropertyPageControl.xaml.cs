/*
 * User control pairing a property grid with a custom control model (CustomControl) that shows
 * either the default grid or a custom editor for the selection. SelectObject and SelectObjects
 * load the selection into both parts. When the model reports IsDefaultControl, they also hand the
 * grid to the tree control. For a single selected object that implements INotifyPropertyChanged, a
 * weak listener reloads the grid and model when the object changes. Edits from the grid and from
 * the custom control both surface through the single PropertyValueChanged event.
 */
namespace Galmeria.Data.Forms.WPF {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Galmeria.Studio.Forms;
    using Galmeria.Studio.Tree;
    using Galmeria.Reflection;
    using System.Data;
    using Galmeria.Studio;
    using Galmeria.Wpf.PropertyGrid;
    using Galmeria.Studio.WPF.PropertyGrid;

    /// <summary>
    /// Interaction logic for DbPropertyPageControl.xaml
    /// </summary>
    public partial class DbPropertyPageControl : UserControl {
        public DbPropertyPageControl() {
            // The model is created and set as DataContext before InitializeComponent, so the XAML
            // bindings find it when they are built.
            CustomControl = new CustomControlModel();
            DataContext = CustomControl;
            InitializeComponent();
            // Set after InitializeComponent because the setter touches _propertyGrid, which only
            // exists once the XAML has loaded.
            ShowDescription = true;
            _propertyGrid.PropertyValueChanged += new PropertyGridValueChangedEventHandler(PropertyGridPropertyValueChanged);
            CustomControl.CustomPropertyChanged += new EventHandler(PropertyCustomControlPropertyChanged);
        }

        void PropertyCustomControlPropertyChanged(object sender, EventArgs e) {
            OnPropertyValueChanged();
        }

        void PropertyGridPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e) {
            OnPropertyValueChanged();
        }

        public event EventHandler PropertyValueChanged;

        /// <summary>
        /// Both change sources funnel here so subscribers see one event whether the grid or the
        /// custom control changed.
        /// </summary>
        private void OnPropertyValueChanged() {
            if (PropertyValueChanged != null) {
                PropertyValueChanged(this, EventArgs.Empty);
            }
        }


        private CustomControlModel CustomControl { get; set; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Kept in step on both the grid and the model so the two views show or hide descriptions
        /// together.
        /// </summary>
        public bool ShowDescription {
            get { return _propertyGrid.ShowDescription; }
            set {
                _propertyGrid.ShowDescription = value;                
                CustomControl.ShowDescription = value;
            }
        }

        /// <summary>
        /// Multi-selection path: drops every change listener, because a null keep matches no key.
        /// The model is loaded with no item object.
        /// </summary>
        public void SelectObjects(ITreeControl treeControl, List<IItem> list) {
            DetachListeners(null);
            bool enableMultyEdit = false;
            if (list.Count > 0) {
                var pr = list[0] as IDataSourceProvider;
                if (pr != null && pr.DataSource != null) {
                    // Only the first item's data source decides whether multi-object editing is
                    // allowed.
                    enableMultyEdit = pr.DataSource.IsEnableEditMultypleObjects;
                }
            }

            CustomControl.Load(null, IsReadOnly, treeControl, true);
            // The grid is read-only if the control is read-only or the source does not allow
            // editing several objects at once.
            _propertyGrid.IsReadOnly = IsReadOnly || !enableMultyEdit;
            _propertyGrid.SelectObjects(list.ToArray());
            if (CustomControl.IsDefaultControl && treeControl != null) {
                treeControl.PropertyGrid = _propertyGrid;
            }
        }

        /// <summary>
        /// One listener per item object, kept so the same instance can be removed and re-added;
        /// entries for objects that are no longer selected are removed.
        /// </summary>
        Dictionary<IItemObject, DbPropertyCustomControlChangedListener> _listeners = new Dictionary<IItemObject, DbPropertyCustomControlChangedListener>();

        /// <summary>
        /// Unsubscribes and forgets every tracked object except keep; iterating a ToList snapshot
        /// allows removing entries from the dictionary during the loop.
        /// </summary>
        private void DetachListeners(IItemObject keep) {
            foreach (var entry in _listeners.ToList()) {
                if (object.Equals(entry.Key, keep)) continue;
                INotifyPropertyChanged old = entry.Key.Object as INotifyPropertyChanged;
                if (old != null) {
                    PropertyChangedEventManager.RemoveListener(old, entry.Value, "DbPropertyCustomControl");
                }
                _listeners.Remove(entry.Key);
            }
        }
        
        public void SelectObject(ITreeControl control, IItemObject itemObject) {
            // Listeners for previously selected objects are released, while the listener for this
            // object is kept so it can be reused.
            DetachListeners(itemObject);
            _propertyGrid.IsReadOnly = IsReadOnly;
            if (itemObject != null) {
                INotifyPropertyChanged obj = itemObject.Object as INotifyPropertyChanged;
                if (obj != null) {
                    if (!_listeners.ContainsKey(itemObject)) {
                        // PropertyChangedEventManager holds listeners only weakly, so this
                        // dictionary entry is what keeps the listener alive while the object stays
                        // selected.
                        _listeners[itemObject] = new DbPropertyCustomControlChangedListener(control, _propertyGrid, this, itemObject);
                    }
                    // Removing before adding prevents a second subscription when the same object
                    // is selected again, which would otherwise trigger two refreshes per change.
                    PropertyChangedEventManager.RemoveListener(obj, _listeners[itemObject], "DbPropertyCustomControl");
                    PropertyChangedEventManager.AddListener(obj, _listeners[itemObject], "DbPropertyCustomControl");
                }
            }
            // The final argument is true on selection; the change listener reloads with false.
            CustomControl.Load(itemObject, IsReadOnly, control, true);
            if (CustomControl.IsDefaultControl) {
                _propertyGrid.Select(itemObject);
                if (control != null) {
                    control.PropertyGrid = _propertyGrid;
                }
            }
        }

        /// <summary>
        /// Weak listener bound to one item object that refreshes the page whenever that object
        /// raises PropertyChanged for the registered name.
        /// </summary>
        private class DbPropertyCustomControlChangedListener : IWeakEventListener {
            private ITreeControl _treeControl;
            private PropertyGridView _propertyGrid;
            private DbPropertyPageControl _ppControl;
            private IItemObject _itemObject;

            public DbPropertyCustomControlChangedListener(ITreeControl treeControl, PropertyGridView propertyGridView, DbPropertyPageControl ppControl, IItemObject itemObject) {
                _treeControl = treeControl;
                _propertyGrid = propertyGridView;
                _ppControl = ppControl;
                _itemObject = itemObject;
            }

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
                _propertyGrid.RefreshPropertyGrid();
                _ppControl.CustomControl.OnCustomPropertyChanged();
                // Reloads the model for the same item so a custom editor reflects the new values,
                // then reattaches the grid if the default control is active.
                _ppControl.CustomControl.Load(_itemObject, _ppControl.IsReadOnly, _treeControl, false);
                if (_ppControl.CustomControl.IsDefaultControl && _treeControl != null)
                    _treeControl.PropertyGrid = _propertyGrid;
                // True reports the event as handled to the weak event manager.
                return true;
            }
        }
    }
}
