using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Markup;
using Galmeria.Reflection;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;

namespace Galmeria.Data.Forms.WPF
{
	public partial class DataBaseExportExplorer
	{
        #region Events

        /// <summary>
        /// Occurs, whenever import/export button was clicked
        /// </summary>
        public event EventHandler<ExportButtonClickEventArgs> ExportButtonClick;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="DataBaseExportExplorer"/>.
        /// </summary>
        public DataBaseExportExplorer()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="DataBaseTreeControl"/> control.
        /// </summary>
        public DataBaseTreeControl TreeControl
        {
            get { return _dataBaseTreeControl; }
        }

        /// <summary>
        /// Gets selected data source.
        /// </summary>
        public IDataSource SelectedDataSource
        {
            get { return _dataSourcesComboBox.SelectedItem as IDataSource; }
        }
        /// <summary>
        /// Is called when selected object was changed.
        /// </summary>
        private void _sourceTreeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            var treeControl = sender as Galmeria.Studio.WPF.TreeControl.TreeControl;
            if (treeControl != null)
            {
                var items = treeControl.GetItemsInSelected<IDataObject>(false).ToArray();
                if (items.Length > 0)
                {
                    _exportButton.IsEnabled = true;
                    try
                    {
                        // Property grid failures are ignored. The export button stays enabled
                        // because the selection still holds data objects.
                        _propertyGrid.SelectObjects(items);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    _exportButton.IsEnabled = false;
                    // The cast picks the object overload, so null clears the grid.
                    _propertyGrid.Select((object)null);
                }
            }
        }
        /// <summary>
        /// Adds the specified object as new item to a <see cref="DataBaseTreeControl"/>
        /// </summary>
        /// <param name="source">Specified data source.</param>
        public void AddRoot(IDataSource source)
        {
            _dataBaseTreeControl.AddRoot(source);
        }
        
        /// <summary>
        /// Is called when export/import button was clicked.
        /// </summary>
        private void _exportButton_Click(object sender, EventArgs e)
        {
            // With no subscribers, a click does nothing.
            if (ExportButtonClick != null)
            {
                var items = new List<IItem>();
                items.AddRange(TreeControl.GetItemsInSelected<IDataObject>());
                // Handlers receive a snapshot array of the data objects selected at the time of
                // the click.
                ExportButtonClick(this, new ExportButtonClickEventArgs(items.ToArray()));
            }
        }


        #region Export Func
        /// <summary>
        /// Get or sets whether the data sources combo box is visible.
        /// </summary>
        public bool ShowComboBox
        {
            get { return _dataSourcesComboBox.IsVisible; }
            // Hidden keeps the row's layout space, unlike Collapsed. The getter reads IsVisible,
            // which is also false while the control itself is not shown.
            set { _dataSourcesComboBox.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden; }
        }
        /// <summary>
        /// Get or sets whether the database manager button is visible.
        /// </summary>
        public bool ShowDbMgrButton
        {
            get { return _dataBaseTreeControl.ShowDbMgrButton; }
            set { _dataBaseTreeControl.ShowDbMgrButton = value; }
        }
        /// <summary>
        /// Gets or sets a collection of <see cref="IDataSource"/>.
        /// </summary>
        public IList<IDataSource> DataSources
        {
            get { return _dataSources; }
            set
            {
                _dataSources = value;
                // Assigning null stores the value but leaves the combo box and tree as they were.
                if (_dataSources != null)
                {
                    SetUpSources();
                }
            }
        }
        /// <summary>
        /// Refreshes tree control and its elements.
        /// </summary>
        public void RefreshSources()
        {
            // Forgetting the remembered source makes SetUpSources fall back to the first item.
            _selectedSource = null;
            SetUpSources();
        }
        private void SetUpSources()
        {
            _dataBaseTreeControl.ClearTree();
            // Clears the selection before swapping ItemsSource so an item from the old list is not
            // carried over.
            _dataSourcesComboBox.SelectedItem = null;
            _dataSourcesComboBox.ItemsSource = _dataSources;
            if (_selectedSource != null && _dataSources.Contains(_selectedSource))
            {
                _dataSourcesComboBox.SelectedItem = _selectedSource;
            }
            else
            {
                // Falls back to the first source when there is no remembered source or it is not
                // in the new list.
                _dataSourcesComboBox.SelectedIndex = 0;
            }
            // Rebuilds the tree directly rather than relying on SelectionChanged. The handler may
            // then run twice, which the clear-first step makes harmless.
            _dataSourcesComboBox_SelectedIndexChanged(this, EventArgs.Empty);
        }
        private void _dataSourcesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips rebuilding the tree when the remembered source's Text matches the combo box
            // item's string form, so reselecting the same source keeps the current tree.
            if (_selectedSource != null && _dataSourcesComboBox.SelectedItem != null && _selectedSource.Text == _dataSourcesComboBox.SelectedItem.ToString())
            {
                return;
            }
            // The tree is cleared before any root is added, so repeated calls leave at most one
            // root: the selected source.
            _dataBaseTreeControl.ClearTree();
            if (_dataSourcesComboBox.SelectedItem != null)
            {
                _dataBaseTreeControl.AddRoot(_dataSourcesComboBox.SelectedItem as IDataSource);
            }
        }
        /// <summary>
        /// Gets or sets selected data source.
        /// </summary>
        public IDataSource SelectedSource
        {
            get { return _selectedSource; }
            set
            {
                if (value != null && _dataSources != null && _dataSources.Contains(value))
                {
                    _dataSourcesComboBox.SelectedItem = value;
                    _dataSourcesComboBox_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Specifies which types of data should be loaded.
        /// </summary>
        public IItemType[] Types
        {
            set { _dataBaseTreeControl.Types = value; }
        }

        #endregion

        private IList<IDataSource> _dataSources;
        private IDataSource _selectedSource;
	}
}
