/*
 * A dialog that shows a box object's child tree beside a property grid. SetBox must run first,
 * because the delete, add-train and select handlers all act on the stored box. Picking a tree item
 * fills the grid and decides whether deletion is allowed. The add-group button only closes the
 * dialog with Ignore, so the caller can tell it apart from the OK close.
 */
using System;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.Box
{
    internal partial class BoxForm : Form
    {
        private OpsBox _box;
        public BoxForm()
        {
            InitializeComponent();
        }

        public void SetBox(OpsBox box)
        {
            _box = box;
            // The filter is set after clearing and before the root is added, and the tree is then
            // fully expanded.
            _treeControl.ClearTree();
            _treeControl.Filter = OpsModule.PropPageFilter.PropGridTreeFilter;

            _treeControl.AddRoot(box);
            _treeControl.ExpandAll();
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _addContactGroup_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Ignore;
            Close();
        }

        private void _deleteContactGroup_Click(object sender, EventArgs e)
        {
            // Deletes whatever the last selection change stored.
            _box.DeleteObject(SelectedObject);
        }

        public IAcadObject SelectedObject { get; private set; }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            SelectedObject = _treeControl.SelectedItem;

            _propertyGridControl.SelectObject(SelectedObject);

            if (SelectedObject == null)
            {
                _deleteContactGroup.Enabled = false;
                return;
            }

            // Only these two types may be deleted. Any other item, including the box root, leaves
            // the button disabled.
            if (SelectedObject is OpsBoxContactGroup ||
                SelectedObject is OpsBoxTrainServeItem)
            {
                _deleteContactGroup.Enabled = true;
            }
            else
            {
                _deleteContactGroup.Enabled = false;
            }
        }

        private void _addServeSocket_Click(object sender, EventArgs e)
        {
            _box.AddServeTrain();
        }

        internal void ExpandTree()
        {
            _treeControl.ExpandAll();
        }

        internal void SetSelectedObject(OpsBoxContactGroup selectedGroup)
        {
            foreach (var group in _box.GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
            {
                // The casts to object force a reference comparison, so only the same instance
                // matches.
                if ((object)group == (object)selectedGroup)
                {
                    _treeControl.SelectedItem = group;
                    break;
                }
            }
            // The grid is refreshed even when no group matched.
            _propertyGridControl.RefreshPropertyGrid();
        }
    }
}
