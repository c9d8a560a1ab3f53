using System.Windows.Forms;

namespace Galmeria.Data
{
    /// <summary>
    /// Edits a kit (a database object made of items): its properties in a grid, OK keeps them.
    /// </summary>
    public class DbObjectsEditorForm : Form
    {
        private readonly PropertyGrid _propertyGrid;

        public DbObjectsEditorForm()
        {
            Text = "Редактор набора";
            Width = 500;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;

            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancelButton = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);

            // The grid is added before the bottom panel because WinForms docks the last added
            // control first. That way the panel keeps its strip and the grid fills the rest.
            Controls.Add(_propertyGrid);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public void SetKit(DbKit kit)
        {
            _propertyGrid.SelectedObject = kit;
            // kit must not be null, because the title is its ToString().
            Text = kit.ToString();
        }
    }
}
