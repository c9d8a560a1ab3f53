/*
 * Shows the lines of a table data object in an editable grid and writes cell edits back to it.
 * SetTableData stores the data, builds one column per table column sized in proportion to its
 * width, and fills rows from Content. The context menu's add, insert and delete commands change
 * Content and then rebuild every grid row from it. A finished cell edit overwrites the matching
 * field or, on a row past the end of Content, appends a new line. Resize recomputes column widths
 * from the widths kept by CreateColumns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Galmeria.Studio;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public partial class DataTableGridView : UserControl
    {
        /// <summary>
        /// Raw column widths in column order, taken from the table data by CreateColumns and reused
        /// on every resize; SetTableData clears it first so widths from an earlier table do not
        /// pile up.
        /// </summary>
        List<double> _columnSizeList = new List<double>();

        public DataTableGridView()
        {
            InitializeComponent();

            //Add Context Menu
            ContextMenu = new ContextMenu();
            ContextMenu.MenuItems.Add(ADD_ROW, new EventHandler(PopCommand));
            ContextMenu.MenuItems.Add(INSERT_ROW, new EventHandler(PopCommand));
            ContextMenu.MenuItems.Add(DELETE_ROW, new EventHandler(PopCommand));
        }

        /// <summary>
        /// All three menu items share this handler and are told apart only by their text, so each
        /// comparison must use the same property that named the item when it was added.
        /// </summary>
        void PopCommand(object sender, EventArgs args)
        {
            MenuItem item = (MenuItem)sender;
            String name = item.Text;

            if ( name == ADD_ROW )
            {
                AddRow();
            }
            else if ( name == DELETE_ROW )
            {
                DeleteRow();
            }
            else if ( name == INSERT_ROW )
            {
                InsertRow();
            }
        }

        void InsertRow()
        {
            if (_dataGrid.CurrentCell == null)
            {
                return;
            }
            if (_dataGrid.CurrentCell.RowIndex < 0)
            {
                return;
            }

            // Rebuilds Content as the lines before the current row, then a blank line with one
            // empty field per column, then the current row and all after it; with current row 2 of
            // lines A,B,C,D the result is A,B,blank,C,D.
            List<AcadTableLineData> dataList = new List<AcadTableLineData>();
            for ( int i = 0; i < _dataGrid.CurrentCell.RowIndex; ++i )
            {
                dataList.Add(_tableData.Content[i]);
            }
            AcadTableLineData data = new AcadTableLineData();
            for ( int i = 0; i < _tableData.Columns.Count; ++i )
            {
                data.Fields.Add("");
            }
            dataList.Add(data);
            for ( int i = _dataGrid.CurrentCell.RowIndex; i < _tableData.Content.Count; ++i )
            {
                dataList.Add(_tableData.Content[i]);
            }

            _tableData.Content = dataList;
            CreateRows();
        }

        public void DeleteRow()
        {
            if ( _dataGrid.CurrentCell == null )
            {
                return;
            }
            if ( _dataGrid.CurrentCell.RowIndex < 0 )
            {
                return;
            }
            if ( _tableData == null )
            {
                return;
            }
            // Rejects the grid's extra row for new entries, whose index equals Content.Count and
            // has no line behind it.
            if (_dataGrid.CurrentCell.RowIndex > _tableData.Content.Count - 1)
            {
                return;
            }

            _tableData.Content.RemoveAt(_dataGrid.CurrentCell.RowIndex);
            CreateRows();
        }

        public void AddRow()
        {
            if (_textTable == null)
            {
                return;
            }
            AcadTableLineData data = new AcadTableLineData();
            for (int i = 0; i < _tableData.Columns.Count; ++i)
            {
                data.Fields.Add("");
            }

            _textTable.TableData.Content.Add(data);
            CreateRows();
        }

        /// <summary>
        /// Columns must exist before CreateRows adds rows whose cells are the line's fields, so the
        /// two calls keep this order.
        /// </summary>
        public void SetTableData(AcadTableData tableData,AcadTextTable textTable)
        {
            _tableData = tableData;

            _dataGrid.Rows.Clear();
            _dataGrid.Columns.Clear();
            _columnSizeList.Clear();
            _textTable = textTable;

            CreateColumns();
            CreateRows();
        }

        string ADD_ROW { get { return "Добавить строку"; } }
        string DELETE_ROW { get { return "Удалить строку"; } }
        string INSERT_ROW { get { return "Вставить строку"; } }

        void CreateColumns()
        {
            int i = 0;

            double fullSize = 0;
            foreach (AcadTableColumn column in _tableData.Columns)
            {
                fullSize += column.Width;
                _columnSizeList.Add(column.Width);
            }

            foreach (AcadTableColumn column in _tableData.Columns)
            {
                _dataGrid.Columns.Add(column.Name, column.Name);

                // Each column gets its share of the control width, scaled by 0.993 and truncated:
                // a width of 400 with column widths 1 and 3 gives 99 and 297.
                double size = this.Width * (_columnSizeList[i] / fullSize) * 0.993;
                _dataGrid.Columns[i].Width = (int)size;
                _dataGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                ++i;
            }
        }

        /// <summary>
        /// Clears every grid row and adds one row per line, each field going to the cell of the
        /// same index.
        /// </summary>
        void CreateRows()
        {
            _dataGrid.Rows.Clear();

            foreach (AcadTableLineData lineData in _tableData.Content)
            {
                _dataGrid.Rows.Add( lineData.Fields.ToArray() );
            }
        }
        private void _dataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        AcadTextTable _textTable;
        private void _dataGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A row index past the end of Content is the grid's new-entry row: a line is built
            // with the edited text in its column and empty strings elsewhere, then appended to the
            // text table's data. A cell value that is null or not a string is stored as an empty
            // string.
            if (e.RowIndex > _tableData.Content.Count - 1)
            {
                if (_textTable == null)
                {
                    return;
                }
                AcadTableLineData data = new AcadTableLineData();
                for(int i = 0; i < _tableData.Columns.Count; ++i)
                {
                    if (e.ColumnIndex == i)
                    {
                        data.Fields.Add(_dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string ?? "");
                    }
                    else
                    {
                        data.Fields.Add("");
                    }
                }

                _textTable.TableData.Content.Add(data);
                return;
            }

            _tableData.Content[e.RowIndex].Fields[e.ColumnIndex] = _dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string ?? "";
        }

        protected AcadTableData TableData { get { return _tableData; } set { _tableData = value; } }

        AcadTableData _tableData;

        private void DataTableGridView_Resize(object sender, EventArgs e)
        {
            int i = 0;
            
            double fullSize = 0d;
                
            // Uses the same proportional formula as CreateColumns; before SetTableData the list is
            // empty and nothing changes.
            foreach (double size in _columnSizeList)
            {
                double curr_size = (double)size;
                fullSize += curr_size;
            }

            foreach (double size in _columnSizeList)
            {
                double curr_size = (double)size;
                double columnSizeNew = this.Width * (curr_size / fullSize) * 0.993;
                _dataGrid.Columns[i].Width = (int)columnSizeNew;
                _dataGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                ++i;
            }
        }
    }
}
