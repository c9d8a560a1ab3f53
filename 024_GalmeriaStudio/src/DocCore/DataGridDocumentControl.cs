/*
 * Shows a list of records in an editable grid, with columns built from the visible
 * PatternDocumentColumnItem children of a document item and rows taken from a caller-supplied
 * IList. SetData loads the nested Report with the columns and the list, then creates grid columns
 * and fills one row per list item. Row i of the grid always shows DataList[i]. Cell edits, combo
 * choices, paste and the toolbar or menu actions write into the DocRecord objects through
 * Report.SetValueToObject, then redraw rows with UpdateString. The flags _isDataGridModifying and
 * _isNotModifySelected silence the edit and selection handlers while the code changes the grid
 * itself. Public delegate fields let a host replace add, remove, confirm and property behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Properties;
using Galmeria.Utils;
using Keys = System.Windows.Forms.Keys;

namespace Galmeria.Studio.DocCore
{
    public partial class DataGridDocumentControl : UserControl
    {
        /// <summary>
        /// Hook type for _onAddItem; returning null makes AddRow and InsertRow stop without
        /// changing anything.
        /// </summary>
        public delegate object AddItemFunc();
        /// <summary>
        /// Hook type for _onRemoveItem; when set, DeleteRow passes it the item instead of removing
        /// it from DataList itself.
        /// </summary>
        public delegate void RemoveItemFunc(object obj);
        /// <summary>
        /// Hook type for _onConfirmRemove; a false result makes DeleteRow return before it reads
        /// the selection.
        /// </summary>
        public delegate bool ConfirmRemoveItemFunc();
        /// <summary>
        /// Hook type for _showProperty; when set, it replaces the built-in property dialog in both
        /// property paths.
        /// </summary>
        public delegate void ShowPropertyFunc(object obj);

        /// <summary>
        /// Chooses how CreateColumn turns a column item's Width into a grid width; it is read only
        /// while columns are being created.
        /// </summary>
        public enum ColumnSizeTypeEnum
        {
            /// <summary>
            /// Width becomes a FillWeight in Fill mode, so widths are relative: columns of width 1
            /// and 3 take about 25% and 75% of the grid.
            /// </summary>
            AutoSize = 0,
            Pixel = 1,
            /// <summary>
            /// Width is read as millimetres and scaled by the DPI measured in SetData: at 96 dpi
            /// that is 96/25.4 ≈ 3.78 px per mm, so 20 mm becomes ceil(75.59) = 76 px.
            /// </summary>
            Millimeter = 2
        }

        /// <summary>
        /// Gates only the double-click property dialog; the toolbar property button ignores it.
        /// </summary>
        private bool _showProprtyPage = true;

        /// <summary>
        /// Every row-dependent button starts disabled because no cell is current yet. The handlers
        /// are stored in fields once, so Subscribe, UnSubscribe and DeleteRow attach and detach the
        /// same delegate instances.
        /// </summary>
        public DataGridDocumentControl()
        {
            InitializeComponent();
            _remItem.Enabled = false;
            _upItem.Enabled = false;
            _downItem.Enabled = false;
            _propItem.Enabled = false;
            _dataGridViewSelectionChanged = DataGridViewSelectionChanged;
            _dataGridViewCellContentClicked = DataGridViewCellContentClick;
            // A double-click on any cell opens the properties of that row's object.
            _dataGridViewCellDoubleClick = ShowPropertyOfSelectedObject;
            _dataGridViewCellEndEdit = DataGridViewCellEndEdit;
            _dataGridViewDataError = DataGridView_DataError;
            _dataGridViewEditingControlShowing = DataGridViewEditingControlShowing;
            _dataGridViewKeyUp = DataGridViewKeyUp;
            Subscribe();
        }

        public class DataGridObjectsArgs : EventArgs
        {
            private int _rowIndex;

            public int RowIndex
            {
                get { return _rowIndex; }
                set { _rowIndex = value; }
            }
        }

        /// <summary>
        /// Pairs the column definitions with the backing list. ColumnList index i matches grid
        /// column i, and a DataList index matches a grid row. Field values are looked up in each
        /// DocRecord by the column's Text.
        /// </summary>
        public class Report
        {
            private List<ReportColumn> _columns = new List<ReportColumn>();
            private PatternDocumentItem _document;
            private IList _dataList;

            public List<ReportColumn> ColumnList
            {
                get { return _columns; }
                set { _columns = value; }
            }

            public PatternDocumentItem Document
            {
                get { return _document; }
                set { _document = value; }
            }

            public IList DataList
            {
                get { return _dataList; }
                set { _dataList = value; }
            }

            /// <summary>
            /// Clears only the columns; Document and DataList keep their current references.
            /// </summary>
            public void Clear()
            {
                _columns.Clear();
            }

            /// <summary>
            /// Appends to the backing list; it throws if no list has been set through Initialize or
            /// DataList.
            /// </summary>
            public void AddObject(Object obj)
            {
                _dataList.Add(obj);
            }

            /// <summary>
            /// Clears first so columns from an earlier document do not pile up. The list is kept by
            /// reference, so every later add, remove or swap changes the caller's own list.
            /// </summary>
            public void Initialize(PatternDocumentItem item, IList list)
            {
                Clear();
                _document = item;
                _dataList = list;
                CreateColumns();
            }

            /// <summary>
            /// Column order follows the order of the document's children. Children that are not
            /// column items, or whose Visible is false, get no column.
            /// </summary>
            private void CreateColumns()
            {
                foreach (var childItem in _document.Children)
                {
                    var column = childItem as PatternDocumentColumnItem;
                    if (column == null) continue;
                    if (column.Visible == false)
                        continue;

                    ReportColumn reportColumn = CreateColumn(column);
                    _columns.Add(reportColumn);
                }
            }

            /// <summary>
            /// A null item yields a ReportColumn with a null ColumnInfo, for which the control's
            /// CreateColumn makes a plain column without a header.
            /// </summary>
            public static ReportColumn CreateColumn(PatternDocumentColumnItem documentColumnItem)
            {
                var reportColumn = new ReportColumn();
                if (documentColumnItem == null)
                    return reportColumn;
                reportColumn.ColumnInfo = documentColumnItem;
                return reportColumn;
            }

            /// <summary>
            /// Меняет местами два элемента
            /// </summary>
            /// <param name="row1">Номер первой строки</param>
            /// <param name="row2">Номер второй строки</param>
            public void SwapItems(int row1, int row2)
            {
                // Only the backing list changes; callers redraw both grid rows with UpdateString
                // afterwards.
                Object o = _dataList[row1];
                _dataList[row1] = _dataList[row2];
                _dataList[row2] = o;
            }

            /// <summary>
            /// Returns one string per report column, in grid-column order, for filling a new row.
            /// </summary>
            public string[] GetObjectData(Object obj)
            {
                string[] result = new string[_columns.Count];

                for (int i = 0; i < _columns.Count; i++)
                    result[i] = GetObjectProperty(i, obj);
                return result;
            }

            /// <summary>
            /// A null value, which includes a null object, is shown as an empty string.
            /// </summary>
            public string GetObjectProperty(int columnId, object obj)
            {
                var value = GetObjectPropertyValue(columnId, obj);
                if (value == null)
                    return string.Empty;
                return value.ToString();
                }

            /// <summary>
            /// A null object gives null, and any non-DocRecord throws. The field is found by the
            /// column's header Text, so two columns with the same Text read and write the same
            /// field.
            /// </summary>
            public object GetObjectPropertyValue(int columnId, object obj)
            {
                if (obj == null)
                    return null;

                var record = obj as DocRecord;
                if(record==null)
                    throw new Exception("Invalid Row Type in Document DataGridView");

                var column = _columns[columnId];
                var docField = record[column.ColumnInfo.Text];

                return docField.StringValue;
            }

            /// <summary>
            /// Looks the object up by its row index in DataList and reads the column value from it.
            /// </summary>
            public Object GetObjectPropertyValue(int columnId, int objId)
            {
                return GetObjectPropertyValue(columnId, _dataList[objId]);
            }

            /// <summary>
            /// Stores cellValue.ToString() into the field named by the column's Text. cellValue
            /// must not be null, which is why CellEndEdit replaces null with an empty string first.
            /// </summary>
            public void SetValueToObject(int indexColumn, object obj, object cellValue)
            {
                var record = obj as DocRecord;
                if (record == null)
                    throw new Exception("Invalid Row Type in Document DataGridView");

                var docField = record[_columns[indexColumn].ColumnInfo.Text];
                docField.StringValue = cellValue.ToString();
                
            }
        }

        /// <summary>
        /// Holds the column item behind one grid column; the copy constructor shares the same
        /// ColumnInfo reference.
        /// </summary>
        public class ReportColumn
        {
            private PatternDocumentColumnItem _columnInfo;

            public ReportColumn()
            {
            }

            public ReportColumn(ReportColumn column)
            {
                _columnInfo = column.ColumnInfo;
            }

            public PatternDocumentColumnItem ColumnInfo
            {
                get { return _columnInfo; }
                set { _columnInfo = value; }
            }
        }

        /// <summary>
        /// Hidden so the designer does not write the runtime report into the form's code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Report ReportData
        {
            get { return _report; }
            set { _report = value; }
        }

        public bool AllowUserToResizeColumns
        {
            get { return _dataGridView.AllowUserToResizeColumns; }
            set { _dataGridView.AllowUserToResizeColumns = value; }
        }

        public bool AllowUserToResizeRows
        {
            get { return _dataGridView.AllowUserToResizeRows; }
            set { _dataGridView.AllowUserToResizeRows = value; }
        }

        public bool ShowPropertyPage
        {
            get { return _showProprtyPage; }
            set { _showProprtyPage = value; }
        }

        public bool ShowToolStrip
        {
            get { return _toolStrip.Visible; }
            set { _toolStrip.Visible = value; }
        }

        public DataGridViewEditMode EditMode
        {
            get { return _dataGridView.EditMode; }
            set { _dataGridView.EditMode = value; }
        }

        public bool AllowUserToAddRows
        {
            get { return _dataGridView.AllowUserToAddRows; }
            set { _dataGridView.AllowUserToAddRows = value; }
        }

        public bool RowHeadersVisible
        {
            get { return _dataGridView.RowHeadersVisible; }
            set { _dataGridView.RowHeadersVisible = value; }
        }

        public int RowHeadersWidth
        {
            get { return _dataGridView.RowHeadersWidth; }
            set { _dataGridView.RowHeadersWidth = value; }
        }

        public bool ShowHeaders
        {
            get { return _dataGridView.ColumnHeadersVisible; }
            set { _dataGridView.ColumnHeadersVisible = value; }
        }

        /// <summary>
        /// Write-only: true sets the ControlDark grid colour and false sets ActiveCaptionText.
        /// </summary>
        public bool ShowLineGrid
        {
            set { if (value) _dataGridView.GridColor = SystemColors.ControlDark;
            else _dataGridView.GridColor = SystemColors.ActiveCaptionText;
            }
        }

        /// <summary>
        /// Only columns created after the change use the new mode, so set it before SetData or call
        /// UpdateColumns afterwards.
        /// </summary>
        public ColumnSizeTypeEnum ColumnSizeType
        {
            get { return _autoSizeColumn; }
            set { _autoSizeColumn = value; }
        }

        public bool HasPropertiesBtn
        {
            get { return _propItem.Visible; }
            set { _propItem.Visible = value; }
        }

        public bool ColumnHeadersVisible
        {
            get { return _dataGridView.ColumnHeadersVisible; }
            set { _dataGridView.ColumnHeadersVisible = value; }
        }

        public Color BackgroundColor
        {
            get { return _dataGridView.BackgroundColor; }
            set { _dataGridView.BackgroundColor = value; }
        }

        #region Events Handlers

        /// <summary>
        /// CollectionChanged follows add, delete, insert, cell edits, combo choices and paste.
        /// SelectionChanged is forwarded from the grid unless a row move is in progress.
        /// </summary>
        public event EventHandler CollectionChanged;
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Called once in the constructor and again at the end of UpdateColumns. A second call
        /// without UnSubscribe in between would attach every handler twice.
        /// </summary>
        private void Subscribe()
        {
            _dataGridView.SelectionChanged += _dataGridViewSelectionChanged;
            _dataGridView.CellContentClick += _dataGridViewCellContentClicked;
            _dataGridView.CellDoubleClick += _dataGridViewCellDoubleClick;
            _dataGridView.CellEndEdit += _dataGridViewCellEndEdit;
            _dataGridView.DataError += _dataGridViewDataError;
            _dataGridView.EditingControlShowing += _dataGridViewEditingControlShowing;
            _dataGridView.KeyUp += _dataGridViewKeyUp;
        }

        /// <summary>
        /// UpdateColumns calls this so clearing and refilling the grid does not run the selection
        /// or edit handlers partway through the rebuild.
        /// </summary>
        private void UnSubscribe()
        {
            _dataGridView.SelectionChanged -= _dataGridViewSelectionChanged;
            _dataGridView.CellContentClick -= _dataGridViewCellContentClicked;
            _dataGridView.CellDoubleClick -= _dataGridViewCellDoubleClick;
            _dataGridView.CellEndEdit -= _dataGridViewCellEndEdit;
            _dataGridView.DataError -= _dataGridViewDataError;
            _dataGridView.EditingControlShowing -= _dataGridViewEditingControlShowing;
            _dataGridView.KeyUp -= _dataGridViewKeyUp;
        }

        #endregion

        #region Events

        /// <summary>
        /// Moves the current row up by one. Both flags are set first, so CellEndEdit ignores the
        /// redraw and the selection handler ignores the intermediate selection changes. On row 0
        /// the flags are reset and nothing else happens. Example: current cell at column 1, row 3
        /// swaps items 2 and 3, redraws both rows and moves the current cell to column 1, row 2.
        /// </summary>
        private void UpButtonClick(Object sender, EventArgs arg)
        {
            _isDataGridModifying = true;
            _isNotModifySelected = true;

            // UpdateToolStripBtns keeps this button disabled while there is no current cell.
            if (_dataGridView.CurrentCell.Value == null)
                _remItem.Enabled = false;

            int r = _dataGridView.CurrentCell.RowIndex;
            int c = _dataGridView.CurrentCell.ColumnIndex;

            if (r == 0)
            {
                _isNotModifySelected = false;
                _isDataGridModifying = false;
                return;
            }

            ResetAllSelectedCells();
            _report.SwapItems(r - 1, r);
            UpdateString(r - 1);
            UpdateString(r);
            _dataGridView.CurrentCell = _dataGridView[c, r - 1];
            // The suppression flag is cleared before the final row selection, so that selection
            // runs UpdateToolStripBtns and raises SelectionChanged once for the new position.
            _isNotModifySelected = false;
            _dataGridView.Rows[r - 1].Selected = true;
            _isDataGridModifying = false;
        }

        /// <summary>
        /// Mirror of UpButtonClick with no boundary check of its own; it relies on
        /// UpdateToolStripBtns disabling the button when the current row is at or past the last
        /// list item.
        /// </summary>
        private void DownButtonClick(Object sender, EventArgs arg)
        {
            _isDataGridModifying = true;
            _isNotModifySelected = true;

            if (_dataGridView.CurrentCell.Value == null)
                _remItem.Enabled = false;

            int r = _dataGridView.CurrentCell.RowIndex;
            int c = _dataGridView.CurrentCell.ColumnIndex;
            ResetAllSelectedCells();
            // Swapping (r + 1, r) has the same effect as swapping (r, r + 1).
            _report.SwapItems(r + 1, r);
            UpdateString(r);
            UpdateString(r + 1);
            _dataGridView.CurrentCell = _dataGridView[c, r + 1];
            _isNotModifySelected = false;
            _dataGridView.Rows[r + 1].Selected = true;
            _isDataGridModifying = false;
        }

        /// <summary>
        /// Value is true if the context menu is attached to the grid
        /// </summary>
        public bool ShowPopupMenu
        {
            // The setter detaches the menu on false and reattaches the designer-built menu on
            // true.
            get { return (_dataGridView.ContextMenuStrip != null); }
            set
            {
                if (value == false)
                    _dataGridView.ContextMenuStrip = null;
                else _dataGridView.ContextMenuStrip = _contextMenuStrip;
            }
        }

        /// <summary>
        /// Exposes the menu so a host can add or hide entries.
        /// </summary>
        public ContextMenuStrip ContextMenuControl
        {
            get { return _contextMenuStrip; }
        }

        public bool MultiSelect
        {
            get { return _dataGridView.MultiSelect; }
            set { _dataGridView.MultiSelect = value; }
        }

        public DataGridViewSelectionMode SelectionMode
        {
            get { return _dataGridView.SelectionMode; }
            set { _dataGridView.SelectionMode = value; }
        }

        /// <summary>
        /// Правка свойств выбранного объекта
        /// </summary>
        private void PropButtonClick(Object sender, EventArgs args)
        {
            // Returns without a dialog when there is no current cell, the cell is empty, the row
            // is a header row, or the row lies past the list. Example: with 3 items, row 3 (the
            // new-row placeholder) fails 3 < 4 and returns.
            if (_dataGridView.CurrentCell == null)
                return;

            if (_dataGridView.CurrentCell.Value == null)
                return;

            int rowIndex = _dataGridView.CurrentCell.RowIndex;

            if (rowIndex < 0)
                return;

            //Удостверимся что объект редактирования существует
            if (_report.DataList.Count < rowIndex + 1)
                return;

            if (_report.DataList[rowIndex] == null)
                return;

            // After the default dialog or the hook closes, the row is redrawn and refreshable
            // objects are refreshed, since their properties may have changed.
            if (_showProperty == null)
            {
                var upp = new UppForm();
                upp.SelectObject(_report.DataList[rowIndex]);
                upp.ShowDialog();
            }
            else
                _showProperty(_report.DataList[rowIndex]);

            UpdateString(rowIndex);
            UpdateRefreshableObjects();
        }

        /// <summary>
        /// Добавление записи
        /// </summary>
        private void AddRow(Object sender, EventArgs args)
        {
            // With no columns the row would have no cells to fill, so nothing is added. The
            // modifying flag makes CellEndEdit ignore anything the grid raises while the row is
            // added.
            if (_dataGridView.ColumnCount == 0)
                return;

            _isDataGridModifying = true;

            Object obj = null;

            if (_onAddItem == null)
                obj = new DocRecord(_report.Document);
            else
                obj = _onAddItem();

            if (obj == null)
            {
                _isDataGridModifying = false;
                return;
            }

            // The item goes into the list first and a grid row is then appended for it, keeping
            // list index and row index aligned.
            _report.AddObject(obj);
            AddObject(obj);

            UpdateToolStripBtns();
            _isDataGridModifying = false;

            if(CollectionChanged!=null)
                CollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Удаление записи
        /// </summary>
        private void DeleteRow(Object sender, EventArgs args)
        {
            //проверяем подтверждение
            if (_onConfirmRemove != null)
                if (!_onConfirmRemove())
                    return;

            //получим список индексов удаляемых записей
            int[] ids = GetSelectedRowsReversed();
            // The row indexes are gathered before the empty-selection check; with nothing selected
            // the method returns without deleting anything.
            _isDataGridModifying = true;
            if (_dataGridView.SelectedCells.Count == 0)
            {
                _isDataGridModifying = false;
                return;
            }

            // The selection handler is detached so removing rows one by one does not update
            // buttons or raise SelectionChanged for each row. It is reattached after the loop.
            _dataGridView.SelectionChanged -= _dataGridViewSelectionChanged;
            // The indexes are in descending order, so removing a later row never shifts an earlier
            // one. Example: selected rows 2 and 5 are removed as 5 and then 2.
            for (int i = 0; i < ids.Length; i++)
            {
                int row = ids[i];
                // Skips rows that have no list item, such as the new-row placeholder.
                if (row >= _report.DataList.Count)
                    continue;
                // With a hook, the grid row is removed whatever the hook does, so grid and list
                // stay aligned only if the hook removes the item from DataList.
                if (_onRemoveItem != null)
                    _onRemoveItem(_report.DataList[row]);
                else _report.DataList.RemoveAt(row);
                _dataGridView.Rows.RemoveAt(row);
            }

            _isDataGridModifying = false;
            _dataGridView.SelectionChanged += _dataGridViewSelectionChanged;
            UpdateToolStripBtns();

            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Вставка строки
        /// </summary>
        private void InsertRow(Object sender, EventArgs args)
        {
            if (_dataGridView.ColumnCount == 0)
                return;

            _isDataGridModifying = true;

            Object obj = null;

            if (_onAddItem == null)
                obj = new DocRecord(_report.Document);
            else
                obj = _onAddItem();

            if (obj == null)
            {
                _isDataGridModifying = false;
                return;
            }

            // New items go before the row of the first entry in SelectedCells, or at 0 when the
            // grid is empty or nothing is selected. Example: a selected cell in row 2 puts the
            // object at DataList[2], and the old row 2 becomes row 3.
            int index;
            //Определяем куда вставлять
            if (_dataGridView.Rows.Count == 0 || _dataGridView.SelectedCells.Count == 0)
                index = 0;
            else
            {
                var rows = _dataGridView.SelectedCells;
                index = rows[0].RowIndex;
            }

            _report.DataList.Insert(index, obj);
            var row = new DataGridViewRow();
            // An empty row is inserted at the same index, then UpdateString fills its cells from
            // the object.
            _dataGridView.Rows.Insert(index, row);
            UpdateString(index, obj);
            _isDataGridModifying = false;

            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Clears the old columns, measures pixels per millimetre from the control's horizontal
        /// DPI, and reuses or creates the report. Grid columns and rows are built only when at
        /// least one visible column item exists; otherwise the grid is left without columns.
        /// Handlers stay subscribed throughout, unlike UpdateColumns.
        /// </summary>
        public void SetData(PatternDocumentItem docItem, IList list)
        {
            ClearControl();

            using (Graphics graphics = CreateGraphics())
            {
                _pixelInMillimeter = graphics.DpiX/25.4;
            }

            if (_report == null)
                _report = new Report();

            _report.Initialize(docItem, list);

            if (_report.ColumnList.Count > 0)
            {
                foreach (ReportColumn cc in _report.ColumnList)
                    CreateColumn(cc);
                FillGrid();
                UpdateRefreshableObjects();
            }
        }

        /// <summary> /// Обновление списка колонок /// </summary> 
        public void UpdateColumns()
        {
            // Rebuilds the grid from the existing ColumnList without reading the document again,
            // so ColumnSizeType changes take effect. The millimetre scale from the last SetData is
            // reused.
            UnSubscribe();
            _dataGridView.Rows.Clear();
            _dataGridView.Columns.Clear();
            foreach (ReportColumn cc in _report.ColumnList)
                CreateColumn(cc);
            FillGrid();
            UpdateRefreshableObjects();
            Subscribe();
        }

        public void ClearSelection()
        {
            _dataGridView.ClearSelection();
        }

        #region Private Internal

        /// <summary>
        /// Null until the first SetData; most handlers read it without a null check.
        /// </summary>
        private Report _report;
        private ColumnSizeTypeEnum _autoSizeColumn = ColumnSizeTypeEnum.AutoSize;

        private EventHandler _dataGridViewSelectionChanged;
        private DataGridViewCellEventHandler _dataGridViewCellContentClicked;
        private DataGridViewCellEventHandler _dataGridViewCellDoubleClick;
        private DataGridViewCellEventHandler _dataGridViewCellEndEdit;
        private DataGridViewDataErrorEventHandler _dataGridViewDataError;
        private DataGridViewEditingControlShowingEventHandler _dataGridViewEditingControlShowing;
        private KeyEventHandler _dataGridViewKeyUp;

        /// <summary>
        /// Host-supplied hooks; a null field means the built-in behaviour is used.
        /// </summary>
        public AddItemFunc _onAddItem;
        public RemoveItemFunc _onRemoveItem;
        public ConfirmRemoveItemFunc _onConfirmRemove;
        public ShowPropertyFunc _showProperty;

        //Private Variables
        private bool _isDataGridModifying;
        /// <summary>
        /// When true, DataGridViewSelectionChanged does nothing; only the row-move methods set it.
        /// </summary>
        private bool _isNotModifySelected;
        /// <summary>
        /// Pixels per millimetre, set in SetData and used by Millimeter column sizing.
        /// </summary>
        private double _pixelInMillimeter;

        /// <summary>
        /// Backing field of the static Lcm, so its value is shared by every instance of the
        /// control.
        /// </summary>
        private static ILcm _lcn;

        /// <summary>
        /// Every column is a non-sortable, editable, wrapping text column. Setting AutoSizeRowsMode
        /// to AllCells on the grid lets rows grow to fit wrapped text. In Pixel mode Width is used
        /// as is: a width of 120 gives a 120 px column.
        /// </summary>
        private void CreateColumn(ReportColumn column)
        {
            DataGridViewColumn dataColumn;

            if (column.ColumnInfo != null)
            {
                dataColumn = new DataGridViewTextBoxColumn();
                dataColumn.HeaderText = column.ColumnInfo.Text;
                if (_autoSizeColumn == ColumnSizeTypeEnum.AutoSize)
                {
                    dataColumn.FillWeight = column.ColumnInfo.Width;
                    dataColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                if (_autoSizeColumn == ColumnSizeTypeEnum.Pixel)
                    dataColumn.Width = column.ColumnInfo.Width;
                else
                if (_autoSizeColumn == ColumnSizeTypeEnum.Millimeter)
                    dataColumn.Width = (int) Math.Ceiling(_pixelInMillimeter*column.ColumnInfo.Width);

                dataColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dataColumn.ReadOnly = false;
                dataColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            }
            else
                dataColumn = new DataGridViewTextBoxColumn();

            _dataGridView.Columns.Add(dataColumn);
        }

        /// <summary>
        /// Acts only on button columns, which CreateColumn never makes, so it applies to columns
        /// added by other code through the DataGridView property. The colour dialog opens on the
        /// cell's current back colour. On OK the colour is stored in the cell and written to the
        /// record through the CellEndEdit path, and the current cell is cleared.
        /// </summary>
        private void DataGridViewCellContentClick(Object sender, DataGridViewCellEventArgs e)
        {
            if (!(_dataGridView.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
                return;

            if (e.RowIndex < 0)
                return;

            var cd = new ColorDialog {Color = _dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor};

            if (cd.ShowDialog() != DialogResult.OK)
                return;

            SetCellColor(_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex], cd.Color);
            DataGridViewCellEndEdit(sender, e);
            _dataGridView.CurrentCell = null;
        }

        /// <summary>
        /// The existing style is copied and then changed, so other style settings are kept. Back
        /// and fore colours are set alike so the cell shows as a solid swatch. The cell value
        /// becomes Converter.ToString of the colour, which CellEndEdit then stores in the record.
        /// </summary>
        private void SetCellColor(DataGridViewCell cell, Color color)
        {
            var newStyle = new DataGridViewCellStyle(cell.Style);
            newStyle.BackColor = color;
            newStyle.ForeColor = color;
            cell.Style = newStyle;
            cell.Value = Converter.ToString(color);
        }

        /// <summary>
        /// Rebuilds the rows in list order, one per item, so row indexes match list indexes.
        /// </summary>
        private void FillGrid()
        {
            _dataGridView.Rows.Clear();
            foreach (Object obj in _report.DataList)
                AddObject(obj);
        }

        /// <summary>
        /// The row is added before the null check, so a null list item still gets an empty row and
        /// later indexes stay aligned. Objects implementing IRecordColor tint the row's text with
        /// their ARGB colour.
        /// </summary>
        private void AddObject(object obj)
        {
            int newRow = _dataGridView.Rows.Add();
            DataGridViewRow row = _dataGridView.Rows[newRow];

            if (obj == null)
                return;
            string[] items = _report.GetObjectData(obj);

            var source = obj as IRecordColor;
            if (source != null)
            {
                row.DefaultCellStyle.ForeColor = Color.FromArgb(source.RecordColor.A, source.RecordColor.R, source.RecordColor.G, source.RecordColor.B);
            }
            for (int i = 0; i < items.Length; i++)
            {
                DataGridViewCell cel = row.Cells[i];
                cel.Value = items[i];
            }
        }

        /// <summary>
        /// Same path as PropButtonClick, but gated by ShowPropertyPage and without the empty-cell
        /// check. EndEdit commits a pending cell edit through CellEndEdit first, so the dialog sees
        /// the new value.
        /// </summary>
        private void ShowPropertyOfSelectedObject(Object sender, EventArgs e)
        {
            if (!_showProprtyPage)
                return;
            if (_dataGridView.CurrentCell == null)
                return;

            _dataGridView.EndEdit();
            int rowIndex = _dataGridView.CurrentCell.RowIndex;

            if (rowIndex < 0)
                return;

            //Удостверимся что объект редактирования существует

            if (_report.DataList.Count < rowIndex + 1)
                return;

            if (_report.DataList[rowIndex] == null)
                return;

            if (_showProperty == null)
            {
                var upp = new UppForm();
                upp.SelectObject(_report.DataList[rowIndex]);
                upp.ShowDialog();
            }
            else
                _showProperty(_report.DataList[rowIndex]);

            UpdateString(rowIndex);
            UpdateRefreshableObjects();
        }

        /// <summary>
        /// Calls Refresh on each IRefreshable item and redraws its row; tn tracks the item's index,
        /// which is also its row index.
        /// </summary>
        private void UpdateRefreshableObjects()
        {
            if (_report.DataList == null)
                return;

            int tn = 0;
            foreach (object obj in _report.DataList)
            {
                if (obj is IRefreshable)
                {
                    (obj as IRefreshable).Refresh();
                    UpdateString(tn, obj);
                }
                tn++;
            }
        }

        /// <summary>
        /// Redraws the row showing obj. An object not in the list gives IndexOf -1, which the range
        /// check below ignores.
        /// </summary>
        public void UpdateString(Object obj)
        {
            UpdateString(_report.DataList.IndexOf(obj));
        }

        private void UpdateString(int index)
        {
            if ((index < 0) || (index >= _report.DataList.Count))
                return;
            UpdateString(index, _report.DataList[index]);
        }

        /// <summary>
        /// Walks the row's cells, not ColumnList, and reads each value by column index. Columns
        /// built by SetData or UpdateColumns match ColumnList one to one; an extra grid column
        /// would index past ColumnList.
        /// </summary>
        private void UpdateString(int index, Object obj)
        {
            DataGridViewRow tn = _dataGridView.Rows[index];

            for (int i = 0; i < tn.Cells.Count; i++)
            {
                object value = _report.GetObjectProperty(i, obj);
                tn.Cells[i].Value = value;
            }
        }


        /// <summary>
        /// Removing the grid's columns also removes its rows; the report loses its columns but
        /// keeps DataList.
        /// </summary>
        public void ClearControl()
        {
            _dataGridView.Columns.Clear();
            if (_report != null)
                _report.Clear();
        }

        /// <summary>
        /// Ignored during row moves; otherwise it refreshes the buttons and forwards the event to
        /// the host.
        /// </summary>
        private void DataGridViewSelectionChanged(Object sender, EventArgs e)
        {
            if (_isNotModifySelected)
                return;
            UpdateToolStripBtns();

            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Derives button states from the current cell and the selection. Example with 5 items: row
        /// 0 disables up; row 4 disables down; row 5, the placeholder, disables both; two or more
        /// selected rows disable property, up and down but leave remove on.
        /// </summary>
        private void UpdateToolStripBtns()
        {
            if (_dataGridView.CurrentCell == null)
            {
                _remItem.Enabled = false;
                _upItem.Enabled = false;
                _downItem.Enabled = false;
                _propItem.Enabled = false;

                return;
            }

            _remItem.Enabled = true;
            _upItem.Enabled = true;
            _downItem.Enabled = true;
            _propItem.Enabled = true;

            if (_dataGridView.CurrentCell.Value == null)
            {
                _remItem.Enabled = false;
                _propItem.Enabled = false;
            }

            int r = _dataGridView.CurrentCell.RowIndex;

            if (r == 0)
                _upItem.Enabled = false;
            
            if (r >= _report.DataList.Count - 1)
                _downItem.Enabled = false;
            
            if (r >= _report.DataList.Count)
                _upItem.Enabled = false;

            int selectedRows = GetSelectedRowsReversed().Length;

            if (selectedRows > 1)
            {
                _propItem.Enabled = false;
                _upItem.Enabled = false;
                _downItem.Enabled = false;
            }
        }

        /// <summary>
        /// The getter returns the item behind the current cell's row, or null when there is no
        /// current cell or that row has no item. The setter selects column 0 of the object's row
        /// without moving the current cell, and ignores null or unknown objects.
        /// </summary>
        public Object SelectedObject
        {
            get
            {
                if (_dataGridView.CurrentCell == null)
                    return null;
                
                int r = _dataGridView.CurrentCell.RowIndex;
                if (r >= _report.DataList.Count)
                    return null;
                
                return _report.DataList[r];
            }
            set
            {
                if (value == null)
                    return;
                int id = _report.DataList.IndexOf(value);
                if (id < 0)
                    return;
                if (id > _report.DataList.Count - 1)
                    return;
                DataGridViewCell cell = _dataGridView[0, id];
                cell.Selected = true;
            }
        }

        public DataGridViewCellStyle DefaultCellStyle
        {
            get { return _dataGridView.DefaultCellStyle; }
            set { _dataGridView.DefaultCellStyle = value; }
        }

        /// <summary>
        /// Writes a user's cell edit into its record, except while the code itself is changing the
        /// grid. An edit in the row past the list end appends a new DocRecord, unless the cell was
        /// left empty. An exception from SetValueToObject is discarded. The row is then redrawn
        /// from the record, so the cell shows what the record actually holds.
        /// </summary>
        private void DataGridViewCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_isDataGridModifying)
                return;

            Object obj;

            int r = e.RowIndex, c = e.ColumnIndex;

            if (r > _report.DataList.Count - 1)
            {
                if (_dataGridView.Rows[r].Cells[c].Value == null)
                    return;
                obj = new DocRecord(_report.Document);
                _report.DataList.Add(obj);
            }
            else
                obj = _report.DataList[e.RowIndex];

            DataGridViewCell cell = _dataGridView.Rows[r].Cells[c];
            object cellValue = cell.Value;

            try
            {
                if (cellValue == null)
                    cellValue = "";
                _report.SetValueToObject(c, obj, cellValue);
            }
            catch (Exception){}

            UpdateString(e.RowIndex, obj);

            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every grid data error shows the same message; the event arguments are left unchanged.
        /// </summary>
        private void DataGridView_DataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
            GalvaRio.Utils.MessageBox.Show("Ячейка не может принять данное значение");
        }

        /// <summary>
        /// The grid can hand out the same combo box for later edits, so the handler is removed
        /// before it is added; this keeps it attached only once.
        /// </summary>
        private void DataGridViewEditingControlShowing(Object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                comboBox.SelectedIndexChanged -= CbSelectedIndexChanged;
                comboBox.SelectedIndexChanged += CbSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Commits a combo choice at once rather than at end of edit. The first selected cell gives
        /// the target; on the row past the list a new DocRecord is appended. The record stores the
        /// item's ToString, and the cell is then given the item itself.
        /// </summary>
        private void CbSelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = (ComboBox) sender;
            if (comboBox == null)
                return;

            Object selectedItem = comboBox.SelectedItem;

            if (selectedItem == null)
                return;

            int r = _dataGridView.SelectedCells[0].RowIndex;
            int c = _dataGridView.SelectedCells[0].ColumnIndex;
            Object obj;

            if (r > _report.DataList.Count - 1)
            {
                obj = new DocRecord(_report.Document);
                _report.DataList.Add(obj);
            }
            else
                obj = _report.DataList[r];
            _report.SetValueToObject(c, obj, selectedItem);
            UpdateString(r, obj);
            object selectedItemValue = selectedItem;
            _dataGridView.Rows[r].Cells[c].Value = selectedItemValue;

            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        //Возвращает список выделенных строк 
        //Идет по колекции выделенных ячеек и заполняем список строк, формируемых исходя из выделенных ячеек 
        //Сортируем в обратном порядке
        //Нужен для удаления элементов из списка в порядке обратном к порядку в таблице
        private int[] GetSelectedRowsReversed()
        {
            var result = new SortedList<int, int>();

            foreach (DataGridViewCell cell in _dataGridView.SelectedCells)
            {
                int r = cell.RowIndex;
                if (!result.ContainsKey(r))
                    result.Add(r, 0);
            }

            var rows = new int[result.Count];

            int tn = result.Count - 1;

            foreach (int id in result.Keys)
                rows[tn--] = id;

            return rows;
        }

        private void PasteFromClipBoardToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Text is split into lines on CR and LF with empty entries removed, so CRLF endings and
        /// blank lines add no rows; each line is split on tabs. Pasting starts at the first
        /// selected cell, or at 0,0. Lines past the list end append a new DocRecord and grid row,
        /// and values past the last column are dropped. Example: "a\tb\r\nc" pasted at row 0,
        /// column 1 of two columns sets row 0 to a and row 1 to c, and drops b.
        /// </summary>
        private void PasteFromClipboard()
        {
            try
            {
                IDataObject cl = Clipboard.GetDataObject();
                if (cl == null)
                    return;

                var rowDelimiters = new[] {'\r', '\n'};
                var coldDelimiters = new[] {'\t'};
                //Выборка данных
                var str = (string) cl.GetData(DataFormats.UnicodeText);

                string[] rows = str.Split(rowDelimiters, StringSplitOptions.RemoveEmptyEntries);

                int r = 0, c = 0;

                if (_dataGridView.SelectedCells.Count > 0)
                {
                    r = _dataGridView.SelectedCells[0].RowIndex;
                    c = _dataGridView.SelectedCells[0].ColumnIndex;
                }

                for (int i = 0; i < rows.Length; i++)
                {
                    string[] cols = rows[i].Split(coldDelimiters);
                    _isDataGridModifying = true;

                    if (r >= _report.DataList.Count)
                    {
                        Object obj = new DocRecord(_report.Document);
                        _report.DataList.Insert(r, obj);
                        var row = new DataGridViewRow();
                        _dataGridView.Rows.Add(row);
                    }

                    for (int j = 0; j < cols.Length; j++)
                    {
                        int ci = c + j;
                        if (ci >= _report.ColumnList.Count)
                            break;
                        _report.SetValueToObject(ci, _report.DataList[r], cols[j]);
                    }

                    UpdateString(r);
                    _isDataGridModifying = false;
                    r++;
                }
            }
            catch (Exception ex)
            {
                // The flag is reset here because an exception can leave the loop between setting
                // and clearing it.
                _isDataGridModifying = false;
                Trace.WriteLine(ex.ToString());
            }

            // Raised after a failed paste too, since it lies outside the try.
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        private void CopyToClipBoardToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Copies the selected cells as tab-separated Unicode text produced by the grid. With no
        /// selection GetClipboardContent returns null, and the resulting exception is only traced.
        /// </summary>
        private void CopyToClipboard()
        {
            try
            {
                DataObject cbContent = _dataGridView.GetClipboardContent();
                var str = (string) cbContent.GetData(DataFormats.UnicodeText);
                Clipboard.SetText(str);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Clears selection cell by cell before a row move, so only the moved row ends up selected.
        /// </summary>
        private void ResetAllSelectedCells()
        {
            foreach (DataGridViewCell cell in _dataGridView.SelectedCells)
                cell.Selected = false;
        }

        #region Properties

        /// <summary>
        /// Exposes the inner grid; CreateColumn also goes through this property.
        /// </summary>
        public DataGridViewer DataGridView
        {
            get { return _dataGridView; }
        }

        /// <summary>
        /// Modifiers are compared exactly: Shift+Insert and Ctrl+V paste, Ctrl+Insert and Ctrl+C
        /// copy, and combinations with extra modifiers do nothing.
        /// </summary>
        private void DataGridViewKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Modifiers)
            {
                    //Insert+Shift = Вставить
                case Keys.Shift:
                    if (e.KeyCode == Keys.Insert)
                        PasteFromClipboard();
                    break;
                case Keys.Control:
                    //Insert+Control = Копировать
                    if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.C)
                        CopyToClipboard();
                    else
                        //Cantrol+V = Вставить
                        if (e.KeyCode == Keys.V)
                            PasteFromClipboard();
                    break;
            }
        }

        /// <summary>
        /// Appends the item after the five built-in buttons.
        /// </summary>
        public void AddButton(ToolStripItem item)
        {
            _toolStrip.Items.Add(item);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStrip ToolStrip
        {
            get { return _toolStrip; }
        }

        /// <summary>
        /// Static, so setting it affects every instance of the control.
        /// </summary>
        public static ILcm Lcm
        {
            get { return _lcn; }
            set { _lcn = value; }
        }

        /// <summary>
        /// Returns true while Lcm is unset; otherwise it returns Lcm.IsComplete.
        /// </summary>
        public static bool IsFv
        {
            get
            {
                if (Lcm == null)
                    return true;
                return Lcm.IsComplete;
            }
        }

        #endregion
        #endregion
    }
}
