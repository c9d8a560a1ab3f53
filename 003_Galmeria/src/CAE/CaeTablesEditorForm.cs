using System;
using System.Windows.Forms;
using Galmeria.Studio;

namespace Galmeria.CAE
{
    /// <summary>
    /// The table structure editor: the list of table templates on the left, the columns of the selected one on the
    /// right; the buttons create and delete templates, add, insert and delete columns, or close the form to put the
    /// selected template on the plan.
    /// </summary>
    public class CaeTablesEditorForm : Form
    {
        public enum TableEditorResEnum
        {
            NONE,
            CREATE_TABLE_ON_PlAN
        }

        private readonly ListBox _tables = new ListBox();
        private readonly DataGridView _columns = new DataGridView();
        private ITableEditor _wizard;
        private bool _updating;

        public CaeTablesEditorForm()
        {
            Text = "Редактор структуры таблиц";
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            AddButton(buttons, "Закрыть", (s, e) => Close());
            AddButton(buttons, "Вставить на план", (s, e) => { FormResult = TableEditorResEnum.CREATE_TABLE_ON_PlAN; Close(); });
            AddButton(buttons, "Удалить столбец", (s, e) => Edit(w => w.DeleteRow()));
            AddButton(buttons, "Вставить столбец", (s, e) => Edit(w => w.InsertRow()));
            AddButton(buttons, "Добавить столбец", (s, e) => Edit(w => w.AddRow()));
            AddButton(buttons, "Удалить таблицу", (s, e) => Edit(w => w.DeleteTable()));
            AddButton(buttons, "Новая таблица", (s, e) => Edit(w => w.CreateNewTable()));
            _tables.Dock = DockStyle.Left;
            _tables.Width = 200;
            _tables.SelectedIndexChanged += (s, e) =>
            {
                if (_updating || _wizard == null)
                    return;
                _wizard.SelectedTable = _tables.SelectedItem as AcadTableData;
                UpdateView();
            };
            _columns.Dock = DockStyle.Fill;
            _columns.AllowUserToAddRows = false;
            _columns.SelectionChanged += (s, e) =>
            {
                if (!_updating && _wizard != null && _columns.CurrentRow != null)
                    _wizard.SelectedRow = _columns.CurrentRow.Index;
            };
            Controls.Add(_columns);
            Controls.Add(_tables);
            Controls.Add(buttons);
        }

        /// <summary>What the user chose when closing the form.</summary>
        public TableEditorResEnum FormResult { get; set; }

        public void SetWizard(ITableEditor wizard)
        {
            _wizard = wizard;
        }

        /// <summary>Shows the wizard's templates and the columns of the selected one.</summary>
        public void UpdateView()
        {
            _updating = true;
            try
            {
                _tables.Items.Clear();
                foreach (AcadTableData table in _wizard.TableList)
                    _tables.Items.Add(table);
                _tables.SelectedItem = _wizard.SelectedTable;
                _columns.DataSource = null;
                if (_wizard.SelectedTable != null)
                    _columns.DataSource = new BindingSource { DataSource = _wizard.SelectedTable.Columns };
            }
            finally
            {
                _updating = false;
            }
        }

        private void Edit(Action<ITableEditor> change)
        {
            change(_wizard);
            UpdateView();
        }

        private static void AddButton(Control panel, string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            panel.Controls.Add(button);
        }
    }
}
