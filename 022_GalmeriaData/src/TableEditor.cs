/*
 * Lets the user edit one table of a typed data source in a grid, with clipboard copy and paste.
 * Assigning DataTypedSource binds the grid to the source's DataTable and builds one typed column
 * per data column, so it must be set before the form is used. Clicking a button column lets the
 * user pick a related object for that row. Copy and paste run from the context menu or from keys
 * tracked through _prevKey, and paste writes tab- and newline-separated text cell by cell, adding
 * table rows when needed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using Galmeria.Studio.Tree;
using Galmeria.Studio.Forms;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    public partial class TableEditor : Form
    {
        /// <summary>
        /// Set by the DataTypedSource setter and read when a button cell is clicked, to resolve the
        /// row's object and the relation field.
        /// </summary>
        IDataTypedSource _typedSource;

        /// <summary>
        /// The last Control or Shift key seen in KeyDown, so a later C, V or Insert can tell which
        /// modifier came before it.
        /// </summary>
        private Keys _prevKey;

        private enum Operation
        {
            None = 0,
            Copy = 1,
            Paste = 2
        }

        /// <summary>
        /// Columns are not generated automatically, so the grid shows only the columns that the
        /// DataTypedSource setter adds.
        /// </summary>
        public TableEditor()
        {
            InitializeComponent();

            _GridView.AutoGenerateColumns = false;
            _GridView.CellContentClick += new DataGridViewCellEventHandler(_GridView_CellContentClick);

            this.FormClosing += new FormClosingEventHandler(TableEditor_FormClosing);
        }

        void TableEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled if validation of the focused control fails.
            e.Cancel = !Validate();
        }

        /// <summary>
        /// Handles only button columns, which the DataTypedSource setter creates for
        /// parent-relation fields, and writes the user's choice into the row's object.
        /// </summary>
        void _GridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative index means the click was on a header, so there is nothing to edit.
            if (_GridView.Columns.Count < e.ColumnIndex || e.ColumnIndex < 0)
                return;

            if ((this._GridView.Columns[e.ColumnIndex] as DataGridViewButtonColumn) == null)
                return;

            var field = _typedSource.DataType.DataFieldsParent[_GridView.Columns[e.ColumnIndex].Name];

            if (field == null)
                return;

            if (_GridView.Rows.Count < e.RowIndex || e.RowIndex < 0)
                return;

            // The row is matched to its object through the "id" column, which must exist and hold
            // an int.
            var obj = _typedSource.GetDataObject((int)_GridView.Rows[e.RowIndex].Cells["id"].Value);

            if (obj == null)
                return;

            var val = _typedSource.DataSource.UserSelect(field.RelationType.Type, -1);

            // A null result from the selection means nothing was chosen, and the object is left
            // unchanged.
            if (val != null)
                field.SetParentData(obj, val);
        }

        public DataTable Table
        {
            set
            {
            }
        }

        /// <summary>
        /// Each grid column gets the data column's name as both Name and DataPropertyName, so later
        /// lookups by field name in this class find it.
        /// </summary>
        public IDataTypedSource DataTypedSource
        {
            set
            {
                _typedSource = value;

                var dtp = value as DataTypedSource;

                // Only a concrete DataTypedSource exposes a DataTable, so for other sources no
                // columns are built and only the title and existing headers are set.
                if (dtp != null)
                {
                    _GridView.DataSource = dtp.DataTable.DataSet;
                    _GridView.DataMember = dtp.DataTable.TableName;

                    foreach (DataColumn column in dtp.DataTable.Columns)
                    {
                        DataGridViewColumn dgvColumn;

                        if (column.DataType == typeof(bool))
                            dgvColumn = new DataGridViewCheckBoxColumn();
                        else if (column.DataType.IsEnum)
                        {
                            dgvColumn = new DataGridViewComboBoxColumn();

                            // Items from the EnumManager are used when it lists any values, and
                            // the plain enum values otherwise.
                            if (EnumManager.GetEnumManager(column.DataType).Values.Count > 0)
                            {
                                Galmeria.Design.EnumTypeConverter.AddConverterToType(column.DataType);
                                foreach (EnumManager.EnumItem e in EnumManager.GetEnumManager(column.DataType).Values)
                                    (dgvColumn as DataGridViewComboBoxColumn).Items.Add(e.Value);
                            }
                            else
                            {
                                var enumValues = Enum.GetValues(column.DataType);

                                foreach (var ev in enumValues)
                                    (dgvColumn as DataGridViewComboBoxColumn).Items.Add(ev);
                            }
                        }
                        else if (dtp.DataType.DataFieldsParent[column.ColumnName] != null)
                        {
                            dgvColumn = new DataGridViewButtonColumn();
                            (dgvColumn as DataGridViewButtonColumn).FlatStyle = FlatStyle.Flat;
                        }
                        else
                            dgvColumn = new DataGridViewTextBoxColumn();

                        dgvColumn.Name = column.ColumnName;
                        dgvColumn.DataPropertyName = column.ColumnName;

                        _GridView.Columns.Add(dgvColumn);
                    }
                }

                // These service columns stay bound but hidden.
                if (_GridView.Columns["OrderNumber"] != null)
                {
                    _GridView.Columns["OrderNumber"].Visible = false;
                }

                if (_GridView.Columns["CwPCode"] != null)
                {
                    _GridView.Columns["CwPCode"].Visible = false;
                }

                {
                    var c = _GridView.Columns["id"];
                    if (c != null)
                    {
                        c.HeaderText = "Индекс";
                        c.Visible = false;
                    }

                    // Header text comes from each field's Text, and fields with no matching column
                    // are skipped.
                    foreach (DataFieldPrimitive fp in value.DataType.DataFieldsPrimitive)
                    {
                        var col = _GridView.Columns[fp.Name];

                        if (col != null)
                            col.HeaderText = fp.Text;
                    }

                    foreach (DataFieldParent fp in value.DataType.DataFieldsParent)
                    {
                        var col = _GridView.Columns[fp.Name];

                        if (col != null)
                            col.HeaderText = fp.Text;
                    }

                    Text = value.Text;
                }
            }
        }

        private void _GridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Conversion or formatting errors in a cell are dropped, with no exception raised.
            e.ThrowException = false;
        }

        /// <summary>
        /// Копируем ячейку в буфер обмена
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Because the copy mode leaves out header text, the result holds just the selected
                // cell values, separated by tabs and newlines.
                System.Windows.Forms.DataObject dataObj = _GridView.GetClipboardContent();
                string copy = (string)dataObj.GetData(DataFormats.UnicodeText);
                Clipboard.SetText(copy);

            }
            catch (Exception ex)
            {
                // Any failure is written to the trace, and the clipboard is left unchanged.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Вставка
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int rowIndex = 0;
                int colIndex = 0;

                // Paste starts at the first entry of SelectedCells, and at row 0, column 0 when
                // nothing is selected.
                if (_GridView.SelectedCells.Count > 0)
                {
                    rowIndex = _GridView.SelectedCells[0].RowIndex;
                    colIndex = _GridView.SelectedCells[0].ColumnIndex;
                }

                bool insert = false;

                // If the start row is the grid's blank new row, the rows that are needed are
                // inserted at that position instead of appended.
                if (_GridView.Rows[rowIndex].IsNewRow)
                    insert = true;


                // Get the text on the Clipboard and parse it.
                System.Windows.Forms.IDataObject dataObj = Clipboard.GetDataObject();

                char[] rowSplitter = new char[2] { '\r', '\n'    };
                char[] columnSplitter = new char[1] { '\t' };

                string copy = (string)dataObj.GetData(DataFormats.UnicodeText);

                // Both CR and LF split lines, and empty entries are dropped, so CRLF text gives
                // one row per line and blank lines are skipped.
                string[] rowValues = copy.Split(rowSplitter, StringSplitOptions.RemoveEmptyEntries);

                int rowCount = _GridView.RowCount;

                // This compares the last pasted row with the count of real data rows, not counting
                // the new-row placeholder. Example: 5 grid rows, the last of them new, start row
                // 3, 3 lines: 6 > 4, so add_row_count = 6 - 5 + 1 = 2.
                if (rowIndex + rowValues.Length > rowCount - ((rowCount > 0 && _GridView.Rows[rowCount - 1].IsNewRow) ? 1 : 0))
                {
                    int add_row_count = rowIndex + rowValues.Length - rowCount;

                    if (rowCount > 0 && _GridView.Rows[rowCount - 1].IsNewRow)
                        add_row_count++;


                    // Assumes the grid was bound to a DataSet by the DataTypedSource setter, and
                    // any exception here is caught below.
                    System.Data.DataTable dt = (_GridView.DataSource as DataSet).Tables[_GridView.DataMember];

                    for (int i = 0; i < add_row_count; ++i)
                    {
                        if (insert)
                            dt.Rows.InsertAt(dt.NewRow(), rowIndex);
                        else
                            dt.Rows.Add();
                    }
                }


                for (int i = 0; i < rowValues.Length; ++i)
                {
                    string[] columns = rowValues[i].Split(columnSplitter);

                    int cur_row = i + rowIndex;

                    for (int j = 0; j < columns.Length; ++j)
                    {
                        // Columns are counted by index in the Columns collection, including hidden
                        // columns, and text beyond the last column is ignored.
                        int cur_column = j + colIndex;

                        if (cur_column >= _GridView.ColumnCount)
                            break;

                        SetCellValue(_GridView.Rows[cur_row].Cells[cur_column], columns[j]);
                    }
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Вставка значений в ячейку, в зависимости от ее типа
        /// </summary>
        private void SetCellValue(DataGridViewCell cell, string value)
        {
            try
            {
                // A value that fails to parse is traced and skipped, so the other cells still
                // receive their values.
                cell.Value = ParseValue(value, cell.ValueType);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Converts text for the cell's value type. bool, int and double are parsed with their
        /// standard Parse methods, so "1" for a bool throws. Enum text is returned as is, and any
        /// other type throws.
        /// </summary>
        private object ParseValue(string value, Type type)
        {
            if (type == typeof(string))
                return value;

            if (type == typeof(bool))
                return bool.Parse(value);

            if (type == typeof(int))
                return int.Parse(value);

            if (type == typeof(double))
                return double.Parse(value);

            if (type.IsEnum)
                return value;

            throw new Exception("Could not parse cell value");
        }

        /// <summary>
        /// нажатие Ctrl + c, v , продублировано в это и в контекстное
        /// </summary>
        private void _GridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Clears a stale modifier. For example, after Ctrl is pressed and released and then C
            // is pressed, e.Control is false, so no copy happens.
            if ((_prevKey == Keys.ControlKey && !e.Control) || (_prevKey == Keys.ShiftKey && !e.Shift))
                _prevKey = Keys.None;

            Operation op = GetOperation(e.KeyCode);

            switch (op)
            {
                case Operation.Copy:
                    copyToolStripMenuItem_Click(this, EventArgs.Empty);
                    break;

                case Operation.Paste:
                    pasteToolStripMenuItem_Click(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Control or Shift is remembered from its own KeyDown. Ctrl+C and Ctrl+Insert copy, Ctrl+V
        /// and Shift+Insert paste. _prevKey is cleared by C, V or Insert, or once its modifier is no longer held.
        /// </summary>
        private Operation GetOperation(Keys key)
        {
            // Only the latest modifier is kept. With Ctrl then Shift held, V does not paste, but
            // Insert does paste.
            Operation res = Operation.None;

            switch (key)
            {
                case Keys.ControlKey:
                    _prevKey = key;
                    break;

                case Keys.ShiftKey:
                    _prevKey = key;
                    break;

                case Keys.C:
                    if (_prevKey == Keys.ControlKey)
                        res = Operation.Copy;

                    _prevKey = Keys.None;
                    break;

                case Keys.V:
                    if (_prevKey == Keys.ControlKey)
                        res = Operation.Paste;

                    _prevKey = Keys.None;
                    break;

                case Keys.Insert:
                    if (_prevKey == Keys.ControlKey)
                        res = Operation.Copy;

                    if (_prevKey == Keys.ShiftKey)
                        res = Operation.Paste;

                    _prevKey = Keys.None;
                    break;
            }

            return res;
        }
    }

}
