using System.Windows.Forms;

namespace Galmeria.Acad
{
    /// <summary>
    /// Edits the UGO data of a block in a property grid; OK keeps the edits.
    /// </summary>
    public class UgoPropertiesForm : Form, UgoBaseComponent.IEditorUgoForm
    {
        private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill };
        private object _data = new WoUgoData();

        public UgoPropertiesForm()
        {
            Text = "Свойства УГО";
            Width = 400;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The grid edits a boxed copy, which is read back here.
        /// </summary>
        public WoUgoData UgoData
        {
            get { return (WoUgoData)_data; }
            set
            {
                _data = value;
                _grid.SelectedObject = _data;
            }
        }
    }

    /// <summary>
    /// The same editor, used when UGO database filters are on (the data's DbFilter is edited too).
    /// </summary>
    public class UgoPropertiesFormWithFilter : UgoPropertiesForm
    {
        public UgoPropertiesFormWithFilter()
        {
            Text = "Свойства УГО и фильтр БД";
        }
    }
}
