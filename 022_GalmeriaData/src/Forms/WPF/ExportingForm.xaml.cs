/*
 * Window that holds two database export explorers side by side and exports selected objects from
 * one side into the other. Pressing the export button on one side sends the event's objects to the
 * source currently selected on the opposite side. While this runs, that side's tree is held in an
 * update block, and its property grid is refreshed afterwards. The source lists and item types are
 * passed straight through to the two explorers. Exported keeps the result of the most recent
 * export only.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Galmeria.Reflection;
using Galmeria.Utils;
using Galmeria.Studio.Tree;

namespace Galmeria.Data.Forms.WPF
{
    /// <summary>
    /// Interaction logic for ExportingForm.xaml
    /// </summary>
    public partial class ExportingForm
    {
        public ExportingForm()
            : this(null, null)
        {
            this.InitializeComponent();
        }

        void TreeControl_AfterDbManager(object sender, System.EventArgs e)
        {
        }
        internal DataBaseExportExplorer LeftExportExplorer
        {
            get { return _dataBaseExportExplorerLeft; }
        }
        public ExportingForm(List<IDataSource> leftSources, List<IDataSource> rightSources)
        {
            // The explorers are created by InitializeComponent, so events are wired only after it
            // has run.
            DiagnosticsService.AddRef(this, typeof(ExportingForm));
            InitializeComponent();
            _dataBaseExportExplorerLeft.ExportButtonClick += DataBaseExportExplorerLeftExportButtonClick;
            _dataBaseExportExplorerRight.ExportButtonClick += DataBaseExportExplorerRightExportButtonClick;

            _dataBaseExportExplorerRight.TreeControl.AfterDbManager += TreeControl_AfterDbManager;
            _dataBaseExportExplorerLeft.TreeControl.AfterDbManager += TreeControl_AfterDbManager;
            // Starts empty, so Exported is never null before the first export.
            Exported = new List<IDataObject>();
            // A null list leaves that explorer's DataSources unchanged.
            if (leftSources != null)
                LeftDataSources = leftSources;
            if (rightSources != null)
                RightDataSources = rightSources;
        }

        /// <summary>
        /// The right explorer's button exports into the left side: the left side's selected source
        /// receives the objects, and the left tree is held in an update block.
        /// </summary>
        void DataBaseExportExplorerRightExportButtonClick(object sender, ExportButtonClickEventArgs e)
        {
            try
            {
                _dataBaseExportExplorerLeft.TreeControl.BeginUpdate();

                IDataSource selectedSource = _dataBaseExportExplorerLeft.SelectedDataSource;
                if (selectedSource != null)
                    Export(e, selectedSource);

                if (_dataBaseExportExplorerLeft.TreeControl.PropertyGrid != null)
                    _dataBaseExportExplorerLeft.TreeControl.PropertyGrid.RefreshPropertyGrid();
                
            }
            finally
            {
                // Runs in finally so the left tree leaves its update block even if the export
                // throws; exceptions still propagate to the caller.
                _dataBaseExportExplorerLeft.TreeControl.EndUpdate();
            }
        }

        private void Export(ExportButtonClickEventArgs e, IDataSource receiver)
        {
            // Nothing to export leaves Exported holding the previous result.
            if (e.ExportableObjects.Length == 0)
                return;
            DataBaseExporter exporter = new DataBaseExporter(e.ExportableObjects, receiver);
            exporter.Export();
            // Replaces the list rather than appending to it.
            Exported = exporter.Exported;
        }

        /// <summary>
        /// Mirror of the handler above: the left button exports into the source selected on the
        /// right.
        /// </summary>
        private void DataBaseExportExplorerLeftExportButtonClick(object sender, ExportButtonClickEventArgs e)
        {
            try
            {
                _dataBaseExportExplorerRight.TreeControl.BeginUpdate();
                IDataSource selectedSource = _dataBaseExportExplorerRight.SelectedDataSource;
                // With no source selected on the receiving side, the click does nothing apart from
                // the grid refresh.
                if (selectedSource != null)
                    Export(e, selectedSource);

                if (_dataBaseExportExplorerRight.TreeControl.PropertyGrid != null)
                    _dataBaseExportExplorerRight.TreeControl.PropertyGrid.RefreshPropertyGrid();
               
            }
            finally
            {
                _dataBaseExportExplorerRight.TreeControl.EndUpdate();
            }


        }

        /// <summary>
        /// Returns the item's data source when the item is an IDataSourceProvider that has one, and
        /// null in every other case.
        /// </summary>
        static IDataSource FindSourceByItem(IItem item)
        {
            IDataSourceProvider provider = item as IDataSourceProvider;
            if (provider != null)
                if (provider.DataSource != null)
                    return provider.DataSource;

            return null;
        }


        public IDataSource SelectedRightSource
        {
            get { return _dataBaseExportExplorerRight.SelectedSource; }
            set { _dataBaseExportExplorerRight.SelectedSource = value; }
        }

        public IDataSource SelectedLeftSource
        {
            get { return _dataBaseExportExplorerLeft.SelectedSource; }
            set { _dataBaseExportExplorerLeft.SelectedSource = value; }
        }

        public IList<IDataSource> LeftDataSources
        {
            get { return _dataBaseExportExplorerLeft.DataSources; }
            set { _dataBaseExportExplorerLeft.DataSources = value; }
        }

        public IList<IDataSource> RightDataSources
        {
            get { return _dataBaseExportExplorerRight.DataSources; }
            set { _dataBaseExportExplorerRight.DataSources = value; }
        }

        /// <summary>
        /// Write-only; the same array is handed to both explorers.
        /// </summary>
        public IItemType[] Types
        {
            set
            {
                _dataBaseExportExplorerLeft.Types = value;
                _dataBaseExportExplorerRight.Types = value;
            }
        }

        public List<IDataObject> Exported { get; private set; }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window and marks the key as handled so it is not processed
            // further.
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }
    }
}
