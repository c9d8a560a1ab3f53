using System;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Lets the user change the order of the items of an order table: the selected item moves up
    /// or down among its siblings; OK keeps the order.
    /// </summary>
    public class TreeControlOrderEditorForm : Form
    {
        private readonly TreeControl _treeControl;

        public TreeControlOrderEditorForm()
        {
            Text = "Порядок";
            Width = 400;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;

            _treeControl = new TreeControl { Dock = DockStyle.Fill };

            var upButton = new Button { Text = "Вверх", Dock = DockStyle.Top };
            upButton.Click += (sender, e) => _treeControl.MoveUpSelectedItem();
            var downButton = new Button { Text = "Вниз", Dock = DockStyle.Top };
            downButton.Click += (sender, e) => _treeControl.MoveDownSelectedItem();
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancelButton = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };

            var buttons = new Panel { Dock = DockStyle.Right, Width = 90 };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(downButton);
            buttons.Controls.Add(upButton);

            Controls.Add(_treeControl);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>Shows the table; its items are moved in place.</summary>
        public void SetOrderTable(SortTableItem sortTable)
        {
            _treeControl.AddRoot(sortTable);
            _treeControl.ExpandAll();
        }
    }
}
