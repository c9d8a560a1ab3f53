/*
 * Implements a database browsing dialog built from a tree control and a property page. The tree's
 * selection decides what the property page shows and whether the OK button is enabled, and edits
 * on the property page make the tree re-check its filter. Constructors store the read-only flag
 * and then call Initialize, which builds the component and wires the tree and page events; the
 * tree handlers are detached in OnClosed. AddRoot adds a root item, then walks down through
 * domain, data source, typed source and data object, preferring the remembered selection at each
 * level. When the dialog closes with a true DialogResult, OnClosing writes the chosen item back
 * into those remembered properties, so the next AddRoot restores it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Reflection;

namespace Galmeria.Data.Forms.WPF
{
    public partial class DataBaseWindow
    {
      
        #region Поля

        private bool _isReadOnly;
        /// <summary>
        /// Requested item types, or null for no restriction. AddRoot uses them to choose the typed
        /// source and to decide whether to fall back to SelectFirst.
        /// </summary>
        private IItemType[] _types;
        /// <summary>
        /// Starts false. HandleSelectionRequiredChanged runs only when the setter changes the
        /// value, so until then the button caption and visibility are whatever InitializeComponent
        /// set.
        /// </summary>
        private bool _closeOnDoubleClick;

        #endregion Поля
        #region Конструкторы

        public DataBaseWindow(bool isReadOnly)
        {
            // Only this constructor registers the instance with DiagnosticsService. The
            // parameterless constructor chains here, but the type-taking constructors do not.
            DiagnosticsService.AddRef(this);
            // Set before Initialize, which copies the flag into both child controls.
            _isReadOnly = isReadOnly;
            Initialize(null);
        }

        public DataBaseWindow() : this(false) {}

        public DataBaseWindow(IItemType type) : this(type, false) { }

        public DataBaseWindow(IItemType type, bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
                        // A single type is wrapped in a one-element array, so AddRoot handles it
                        // the same way as the array overload.
                        var types = new List<IItemType> {type};
            Initialize(types.ToArray());
        }

        public DataBaseWindow(IItemType[] types) : this(types, false) {}

        public DataBaseWindow(IItemType[] types, bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
            Initialize(types);
        }

        #endregion Конструкторы

        public TreeState TreeState
        {
            // Reads and writes the tree control's own state; the window keeps no copy.
            get { return _dataBaseTreeControl.TreeState; }

            set { _dataBaseTreeControl.TreeState = value; }
        }

        /// <summary>
        /// Показывает, что диалог только для чтения.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }

            // Only the field changes here. The child controls received the flag once, in
            // Initialize.
            set { _isReadOnly = value; }
        }

        #region Методы

        private void Initialize(IItemType[] types)
        {                        
            // The child controls exist only after InitializeComponent, so every assignment to
            // _dataBaseTreeControl and _dbPropertyPageControl has to come after that call.
            _types = types;
            InitializeComponent();
            _dataBaseTreeControl.Types = types;
            _dataBaseTreeControl.SelectionChanged += DataBaseExplorerSelectedItemChanged;
            _dataBaseTreeControl.DblClick += DataBaseTreeControlDoubleClick;
            _dataBaseTreeControl.TreeKeyDown += DataBaseTreeControlTreeKeyDown;
            _dbPropertyPageControl.IsReadOnly = _isReadOnly;
            _dataBaseTreeControl.IsReadOnly = _isReadOnly;
            _dbPropertyPageControl.PropertyValueChanged += DbPropertyPageControlPropertyValueChanged;
        }

        /// <summary>
        /// DbPropertyPageControl изменил свойство
        /// </summary>
        private void DbPropertyPageControlPropertyValueChanged(object s, EventArgs eventArgs)
        {
            // A property edit can change whether items pass the tree's filter. The tree
            // re-evaluates the filter, and the OK state is recomputed for the current selection.
            _dataBaseTreeControl.OnFilterChanged();
            EnableOkButton();
        }

        /// <summary>
        /// Установить состояние кнопки 'Принять' на основе соответствия выделенного элемента фильтру. 
        /// </summary>
        private void EnableOkButton()
        {
            // When a Filter is set and returns true for the first selected item, OK is disabled.
            // With no filter, or a false result, OK is enabled. This reads SelectedItems[0], so at
            // least one item must be selected; the selection-changed caller guarantees exactly
            // one.
            if (_dataBaseTreeControl.Filter != null && _dataBaseTreeControl.Filter(_dataBaseTreeControl.SelectedItems[0]))
            {                
                _okButton.IsEnabled = false;
            }
            else
            {
                _okButton.IsEnabled = true;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Detaching these handlers stops the tree control from keeping references to this
            // window.
            _dataBaseTreeControl.SelectionChanged -= DataBaseExplorerSelectedItemChanged;
            _dataBaseTreeControl.DblClick -= DataBaseTreeControlDoubleClick;
            _dataBaseTreeControl.TreeKeyDown -= DataBaseTreeControlTreeKeyDown;
            base.OnClosed(e);
        }

        /// <summary>
        /// Фильтр для объектов данных.
        /// </summary>
        public Predicate<IItem> DataObjectFilter
        {
            get { return _dataBaseTreeControl.DataObjectFilter; }
            set { _dataBaseTreeControl.DataObjectFilter = value; }
        }

        /// <summary>
        /// Окно базы данных: обработка клавиш Enter и Escape в дереве.
        /// </summary>
        private void DataBaseTreeControlTreeKeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like a double click, so it accepts the dialog under the same conditions.
            // Escape invokes the cancel button through its automation Invoke pattern, which raises
            // the button's Click just as a mouse click would.
            switch (e.Key)
            {
                case Key.Return:
                    DataBaseTreeControlDoubleClick(sender, EventArgs.Empty);
                    break;
                    
                case Key.Escape:
                    var peer = new ButtonAutomationPeer(_cancelButton);
                    var invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
                    invokeProv.Invoke();
                    break;
            }
        }

        /// <summary>
        /// Значение <c>True</c> означает, что по двойному клику на элементе диалог закрывается с 
        /// результатом <c>True</c>, если выделен ровно один объект данных. 
        /// </summary>
        public bool CloseOnDblClick
        {
            get { return _closeOnDoubleClick; }
            set
            {
                // The layout is refreshed only on a real change; assigning the current value does
                // nothing.
                if (_closeOnDoubleClick != value)
                {
                    _closeOnDoubleClick = value;
                    HandleSelectionRequiredChanged();
                }
            }
        }

        private void HandleSelectionRequiredChanged()
        {
            // In select mode the cancel button is captioned Cancel and OK is shown. Otherwise the
            // window is a plain browser with a Close button and no OK.
            _cancelButton.Content = _closeOnDoubleClick ? "Отмена" : "Закрыть";
            _okButton.Visibility = _closeOnDoubleClick ? Visibility.Visible : Visibility.Collapsed;
        }

        private void DataBaseTreeControlDoubleClick(object sender, EventArgs e)
        {
            // Accepts only when all of these hold: exactly one item is selected, it is a data
            // object, close-on-double-click mode is on, and the filter has not disabled OK.
            // Raising the routed Click event runs the button's Click handlers, the same path as a
            // mouse click.
            if (_dataBaseTreeControl.SelectedItems.Length == 1 && _dataBaseTreeControl.SelectedItems[0] is IDataObject && CloseOnDblClick && _okButton.IsEnabled)
            {
                _okButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
        }

        private void DataBaseExplorerSelectedItemChanged(object sender, EventArgs e)
        {
            // OK is disabled on every selection change. It is re-enabled only for a single data
            // object that EnableOkButton lets through.
            _okButton.IsEnabled = false;
            if(_dataBaseTreeControl.SelectedItems.Length == 0)
            {
                // An empty selection clears the property page, and execution then continues into
                // the else branch below as well.
                _dbPropertyPageControl.SelectObject(_dataBaseTreeControl.TreeControl, null);
            }
            
            // A single data object is shown on its own. Any other selection, such as several items
            // or a container, shows the IDataObject items that GetItemsInSelected returns for it.
            if (_dataBaseTreeControl.SelectedItems.Length == 1 && _dataBaseTreeControl.SelectedItems[0] is IDataObject)
            {
                _dbPropertyPageControl.SelectObject(_dataBaseTreeControl.TreeControl, _dataBaseTreeControl.SelectedItems[0] as IItemObject);
                EnableOkButton();
            }
            else
            {
                var objects = new List<IItem>();
                objects.AddRange(_dataBaseTreeControl.GetItemsInSelected<IDataObject>());
                _dbPropertyPageControl.SelectObjects(_dataBaseTreeControl.TreeControl, objects);
            }
        }

        /// <summary>
        /// Реализует запоминание последнего выбранного в дочернем элементе.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an accepted dialog with a selection is remembered. Each level records itself in
            // its parent's last-selected property and clears its own child memory. For example,
            // accepting a data source sets its domain's LastSelectedDataSource to that source and
            // resets the source's LastSelectedTypedSource to null.
            if (DialogResult == true && _dataBaseTreeControl.SelectedItems.Length > 0)
            {
                var dataDomain = _dataBaseTreeControl.SelectedItems[0] as IDataDomain;
                if (dataDomain != null)
                {
                    dataDomain.DataBase.LastSelectedDataDomain = dataDomain;
                    dataDomain.LastSelectedDataSource = null;
                }

                var dataSource = _dataBaseTreeControl.SelectedItems[0] as IDataSource;
                if (dataSource != null)
                {
                    dataSource.DataDomain.LastSelectedDataSource = dataSource;
                    dataSource.LastSelectedTypedSource = null;
                }

                var dataTypedSource = _dataBaseTreeControl.SelectedItems[0] as IDataTypedSource;
                if (dataTypedSource != null)
                {
                    dataTypedSource.DataSource.LastSelectedTypedSource = dataTypedSource;
                    dataTypedSource.LastSelectedDataObject = null;
                }

                var dataObject = _dataBaseTreeControl.SelectedItems[0] as IDataObject;
                if (dataObject != null)
                {
                    // A data object has no child memory, so only its parent's property is updated.
                    dataObject.DataTypedSource.LastSelectedDataObject = dataObject;
                }
            }
            base.OnClosing(e);
        }

        public void AddDataBase(IDataBase dataBase)
        {
            AddRoot(dataBase);
        }
        
        public void AddRoot(IItem source, int id = -1)
        {
            // The root is added first, because the selection chosen below refers to items under
            // it.
            _dataBaseTreeControl.AddRoot(source);
            
            #region Выбор домена

            // Each level takes a child of the level above when there is one; otherwise it treats
            // source itself as that level. A root can therefore be a database, domain, data source
            // or typed source.
            var dataBase = source as IDataBase;

            IDataDomain dataDomain;
            if (dataBase != null && dataBase.DataDomains.Count > 0)
            {
                // The remembered domain is used only if it still belongs to this database;
                // otherwise the first domain is used.
                dataDomain = dataBase.DataDomains.Contains(dataBase.LastSelectedDataDomain)
                                 ? dataBase.LastSelectedDataDomain
                                 : dataBase.DataDomains[0];
            }
            else
            {
                dataDomain = source as IDataDomain;
            }

            #endregion

            #region Выбор источника данных

            IDataSource dataSource;
            if (dataDomain != null && dataDomain.DataSources.Count > 0)
            {
                dataSource = dataDomain.DataSources.Contains(dataDomain.LastSelectedDataSource)
                                 ? dataDomain.LastSelectedDataSource
                                 : dataDomain.DataSources[0];
            }
            else
            {
                dataSource = source as IDataSource;
            }

            #endregion

            #region Выбор типа

            IDataTypedSource dataTypedSource = null;
            if (dataSource != null && dataSource.DataTypedSources.Count > 0)
            {
                // With requested types, the remembered typed source is kept only if its data type
                // and some requested type are assignable in either direction. For example, a
                // requested base type accepts a remembered derived type.
                if (_types != null && _types.Length > 0)
                {
                    if (dataSource.LastSelectedTypedSource != null)
                    {
                        foreach (var type in _types)
                        {
                            // The direct cast requires every entry in _types to be an IDataType.
                            var dt = (IDataType)type;
                            if (dt.IsTypeAssignableFrom(dataSource.LastSelectedTypedSource.DataType.Type) || 
                                dataSource.LastSelectedTypedSource.DataType.IsTypeAssignableFrom(dt.Type))
                            {
                                dataTypedSource = dataSource.LastSelectedTypedSource;
                                break;
                            }
                        }
                    }                    

                    if (dataTypedSource == null)
                    {
                        // Falls back to whatever the indexer returns for the first requested type.
                        dataTypedSource = dataSource.DataTypedSources[_types[0] as IDataType];
                    }
                }
                else
                {
                    // Without requested types, the remembered typed source is used as it is, and
                    // it may be null.
                    dataTypedSource = dataSource.LastSelectedTypedSource;
                }
            }
            else
            {
                dataTypedSource = source as IDataTypedSource;
            }
            #endregion

            #region Выбор элемента

            if (dataTypedSource != null && dataTypedSource.DataObjects.Count > 0)
            {
                IDataObject dataObject = null;
                // An id of -1 means the remembered object is used; any other id picks the object
                // with that Id. If nothing is found, or the found object is not in the collection,
                // the first object is selected.
                if (id == -1)
                {
                    dataObject = dataTypedSource.LastSelectedDataObject;
                }
                else
                {
                    foreach (var obj in dataTypedSource.DataObjects)
                    {
                        if (obj.Id == id)
                        {
                            dataObject = obj;
                            break;
                        }
                    }
                }

                if(dataObject == null || !dataTypedSource.DataObjects.Contains(dataObject))
                {
                    dataObject = dataTypedSource.DataObjects[0];
                }
                _dataBaseTreeControl.SelectItem(dataObject);
            }
            // When nothing ended up selected and exactly one type was requested, the tree selects
            // its first data object.
            if (_dataBaseTreeControl.SelectedItems.Length == 0 && _types!=null && _types.Length == 1)
            {
                _dataBaseTreeControl.SelectFirst(typeof(IDataObject));
            }
            #endregion
        }

        /// <summary>
        /// Массив выделенных элементов.
        /// </summary>
        public IDataObject[] SelectedDataObjects
        {
            // Keeps only data objects, so containers in a mixed selection are dropped. An empty
            // selection gives an empty array.
            get { return _dataBaseTreeControl.SelectedItems.OfType<IDataObject>().ToArray(); }
        }

        public string Text
        {
            get { return Title; }
            set { Title = value; }
        }

        /// <summary>
        /// Фильтр областей навигации.
        /// </summary>
        public Predicate<IItem> DataFilter
        {
            get { return _dataBaseTreeControl.Filter; }
            // EnableOkButton uses this same Filter, so setting it also decides when OK can be
            // pressed.
            set { _dataBaseTreeControl.Filter = value; }
        }

        #endregion Методы
        #region Обработчики событий

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // A true DialogResult is what OnClosing checks before it remembers the selection.
            DialogResult = true;
            Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape at window level closes without setting DialogResult true, so OnClosing
                // stores no selection. Marking the event handled stops further routing.
                Close();
                e.Handled = true;
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // A false result stops OnClosing from remembering the selection.
            DialogResult = false;
            Close();
        }

        #endregion Обработчики событий
    }
}
