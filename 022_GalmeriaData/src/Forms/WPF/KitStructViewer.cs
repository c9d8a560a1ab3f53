using System;
using System.Windows.Controls;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Studio.WPF.TreeControl;
using Galmeria.Wpf.Images;

namespace Galmeria.Data.Forms.WPF
{
    /// <summary>
    /// The structure of a kit: its items as a tree with buttons that move the selected item up
    /// and down, and the properties of the selected item below. A change made here raises
    /// PropertyChanged.
    /// </summary>
    public class KitStructViewer : UserControl, IDbPropertyCustomControl
    {
        internal readonly Galmeria.Studio.WPF.TreeControl.TreeControl _treeControl = new Galmeria.Studio.WPF.TreeControl.TreeControl();
        private readonly PropertyGridView _propertyGrid = new PropertyGridView();
        private readonly KitStructViewerModel _model = new KitStructViewerModel();
        private bool _showDescription;

        public KitStructViewer()
        {
            // Both move buttons ignore their arguments and act on the tree's current selection.
            _model.UpButtonClick = e => MoveSelectedItem(true);
            _model.DownButtonClick = e => MoveSelectedItem(false);

            var toolBar = new ToolBar();
            foreach (var item in _model.MoveToolStripItems)
            {
                // Each button's handler captures its own item, not the shared loop variable.
                var menuItem = item;
                var button = new Button { Content = new Image { Source = WpfResourceManager.GetImageSource(menuItem.Image) } };
                button.Click += (sender, e) => menuItem.ClickDelegate(MenuItemClickEventArgs.Empty);
                toolBar.Items.Add(button);
            }

            var grid = new Grid();
            // The tool bar takes only its own height, and the tree and the property grid share the
            // rest equally.
            grid.RowDefinitions.Add(new RowDefinition { Height = System.Windows.GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            Grid.SetRow(toolBar, 0);
            Grid.SetRow(_treeControl, 1);
            Grid.SetRow(_propertyGrid, 2);
            grid.Children.Add(toolBar);
            grid.Children.Add(_treeControl);
            grid.Children.Add(_propertyGrid);
            Content = grid;

            _treeControl.PropertyGrid = _propertyGrid;
            // An edit made in the grid counts as a change of the kit and raises PropertyChanged.
            _propertyGrid.PropertyValueChanged += (sender, e) => InvokePropertyChanged();
        }

        /// <summary>The tree of the kit's items.</summary>
        public ITreeControl TreeControl
        {
            get { return _treeControl; }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;
                // The model and the tree both hold the flag, and the getter reads the model's
                // copy.
                _treeControl.IsReadOnly = value;
            }
        }

        public IPropertyGridControl PropertyGrid
        {
            get { return _propertyGrid; }
        }

        public bool ShowDescription
        {
            get { return _showDescription; }
            // The value is only stored here, and nothing in this class reads it.
            set { _showDescription = value; }
        }

        /// <summary>Shows the structure of the kit the item object holds.</summary>
        public void SelectObject(IItemObject itemObject)
        {
            // The tree is cleared first, so a null item object, or one not holding an IItem,
            // leaves it empty.
            _treeControl.ClearTree();
            var root = itemObject != null ? itemObject.Object as IItem : null;
            if (root == null)
                return;
            _treeControl.AddRoot(root);
            _treeControl.SelectedItem = root;
        }

        public event EventHandler PropertyChanged;

        private void MoveSelectedItem(bool moveUp)
        {
            // When read-only or nothing is selected, nothing moves and no PropertyChanged is
            // raised.
            if (IsReadOnly || _treeControl.SelectedItem == null)
                return;
            _treeControl.MoveItem(_treeControl.SelectedItem, moveUp);
            InvokePropertyChanged();
        }

        private void InvokePropertyChanged()
        {
            // The handler is copied to a local, so one removed between the check and the call
            // cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
