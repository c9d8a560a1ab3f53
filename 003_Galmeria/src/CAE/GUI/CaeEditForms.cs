/*
 * CaeObjectsEditForm and CaeObjectsSettingsControl pair a list box with a property grid.
 * SetObjects fills the list, and the SelectedIndexChanged handler puts the chosen item into the
 * grid, which edits that object in place. The dialog adds OK and Cancel buttons that set
 * DialogResult; the settings control is the same pair without buttons.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Galmeria.CAE.GUI
{
    /// <summary>
    /// The plain editing dialog the CAE forms share: a list of objects on the left, the selected one's properties on the
    /// right (the property grid edits it in place), OK and Cancel below.
    /// </summary>
    public class CaeObjectsEditForm : Form
    {
        private readonly ListBox _list = new ListBox();
        private readonly System.Windows.Forms.PropertyGrid _grid = new System.Windows.Forms.PropertyGrid();

        public CaeObjectsEditForm()
        {
            Width = 640;
            Height = 440;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            _list.Dock = DockStyle.Left;
            _list.Width = 220;
            // The grid edits the object itself, so a change takes effect at once; nothing here
            // undoes it when the dialog is cancelled.
            _list.SelectedIndexChanged += (s, e) => _grid.SelectedObject = _list.SelectedItem;
            _grid.Dock = DockStyle.Fill;
            // Later-added controls dock first, so the buttons take the bottom, the list the left
            // of what remains, and the grid fills the rest.
            Controls.Add(_grid);
            Controls.Add(_list);
            Controls.Add(buttons);
        }

        /// <summary>Shows the objects, the first one selected.</summary>
        protected void SetObjects(IEnumerable objects)
        {
            _list.Items.Clear();
            foreach (object obj in objects)
                _list.Items.Add(obj);
            // With a single object, as DwgDocumentForm passes, the list is hidden and the grid
            // takes its place.
            _list.Visible = _list.Items.Count > 1;
            // Setting index 0 raises SelectedIndexChanged, which is what loads the first object
            // into the grid.
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }

        protected object SelectedObject
        {
            get { return _list.SelectedItem; }
        }
    }

    /// <summary>The same list and property grid as a settings tab.</summary>
    public class CaeObjectsSettingsControl : UserControl
    {
        private readonly ListBox _list = new ListBox();
        private readonly System.Windows.Forms.PropertyGrid _grid = new System.Windows.Forms.PropertyGrid();

        public CaeObjectsSettingsControl()
        {
            _list.Dock = DockStyle.Left;
            _list.Width = 200;
            _list.SelectedIndexChanged += (s, e) => _grid.SelectedObject = _list.SelectedItem;
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
            Controls.Add(_list);
        }

        protected void SetObjects(IEnumerable objects)
        {
            _list.Items.Clear();
            foreach (object obj in objects)
                _list.Items.Add(obj);
            // Same rule as the dialog: the list is shown only when there are at least two objects
            // to choose from.
            _list.Visible = _list.Items.Count > 1;
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }
    }
}
