/*
 * A window for editing a graph item: it shows the item as a tree, a property grid for the selected
 * node and an image of the graph. SetGraphItem must be called before the window loads, because the
 * Loaded handler adds the item to the tree, subscribes to its sorting and change events and draws
 * it. Adding or deleting a point can rebuild the spline when the graph interpolates, then
 * refreshes the image. While a sort runs, selection changes are not recorded, and the remembered
 * selection is restored when the sort ends. The Unloaded handler removes the same three handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE.GraphEditor
{
    /// <summary>
    /// Interaction logic for GraphEditorControl.xaml
    /// </summary>
    public partial class GraphEditorControl : Window
    {
        /// <summary>
        /// Selection remembered outside sorts and reselected when a sort ends; it is null if the
        /// selection was not an ItemComposite.
        /// </summary>
        ItemComposite _selectedItem;
        /// <summary>
        /// True between the BeginSorting and EndSorting events of the graph item.
        /// </summary>
        bool _isSorting;
        GraphItem _graphItem;

        public GraphEditorControl()
        {
            InitializeComponent();

        }

        public void SetGraphItem(GraphItem graphItem)
        {
            _graphItem = graphItem;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            treeControl.AddRoot(_graphItem);

            _graphItem.EndSorting += new EventHandler(_graphItem_EndSorting);
            _graphItem.BeginSorting += new EventHandler(_graphItem_BeginSorting);
            _graphItem.GraphChange += new EventHandler(_graphItem_Refresh);
            treeControl.SelectItem(_graphItem);
            treeControl.ExpandAll();
            image.Source = _graphItem.GraphImage.Source;

            RefreshGraph();
        }

        void _graphItem_BeginSorting(object sender, EventArgs e)
        {
            _isSorting = true;
        }

        void _graphItem_EndSorting(object sender, EventArgs e)
        {
            _isSorting = false;
            treeControl.SelectItem(_selectedItem);
        }

        void _graphItem_Refresh(object sender, EventArgs e)
        {
            RefreshGraph();
        }

        private void RefreshGraph()
        {
            // Sorts the children, rebuilds the graph image and points the Image control at the new
            // source, since the old source is not updated in place.
            _graphItem.SortChildren();
            _graphItem.CreateImage();

            image.Source = _graphItem.GraphImage.Source;
        }

        void treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            IItem item = treeControl.SelectedItems.Length > 0 ? treeControl.SelectedItems[0] : null;

            // During a sort, selection changes are ignored here, so EndSorting can restore the
            // selection from before the sort.
            if (_isSorting == false)
                _selectedItem = item as ItemComposite;

            propertyGrid.Select(item);

            // Both buttons are disabled first, so any other item type, or no selection, leaves
            // both off.
            _addButton.IsEnabled = false;
            _deleteButton.IsEnabled = false;
            if (item is GraphItem)
            {
                _addButton.IsEnabled = true;
            }
            else if (item is GraphPointItem)
            {
                _deleteButton.IsEnabled = true;
            }
        }


        private void _deleteButton_Click(object sender, RoutedEventArgs e)
        {
            GraphPointItem item = treeControl.SelectedItems.Length > 0 ? treeControl.SelectedItems[0] as GraphPointItem : null;

            if (item == null) return;

            if (_graphItem != null)
            {
                // The point is removed from the edited graph item, whichever parent the tree shows
                // it under.
                _graphItem.Children.Remove(item);

                if(_graphItem.IsInterpolate)
                    _graphItem.CreateSplineLine();
            }
            RefreshGraph();
        }

        private void _addButton_Click(object sender, RoutedEventArgs e)
        {
            GraphItem item = treeControl.SelectedItems.Length > 0 ? treeControl.SelectedItems[0] as GraphItem : null;

            if (item == null) return;

            item.Children.Add(new GraphPointItem());

            item.SortChildren();

            // The spline is rebuilt on the edited graph item, not on the selected one.
            if(_graphItem.IsInterpolate)
                _graphItem.CreateSplineLine();
            RefreshGraph();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing works with new delegate instances because delegates compare equal when
            // their target and method match.
            _graphItem.EndSorting -= new EventHandler(_graphItem_EndSorting);
            _graphItem.BeginSorting -= new EventHandler(_graphItem_BeginSorting);
            _graphItem.GraphChange -= new EventHandler(_graphItem_Refresh);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
