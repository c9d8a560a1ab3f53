/*
 * Binds an IList of objects to a DataGridView. SetData reads the item type's visible [ColumnInfo]
 * properties in column order, builds one text column per property, and fills one row per item from
 * each value's ToString. Grid row i stands for _list[i] and grid column j for _columns[j]. Because
 * of that, every add, remove or edit refills rows from the list instead of trusting the grid. Cell
 * edits go back through the property type's TypeConverter, and each change raises
 * CollectionChanged. The nested Report class uses the same column lookup to turn records into
 * string arrays without a control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio.Properties;
using Galmeria.Utils;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// The old WinForms object grid: one row per item of the list, one column per property marked
    /// [ColumnInfo] (ordered by ColumnNumber, header Text else Name). Edits in a cell are written
    /// back to the item; add, remove and the property page go through the tool strip and popup menu.
    /// The WPF grid (FormsToWpfDataGridObjects) replaced it; 003, 022 and 024 still use this one.
    /// </summary>
    public class DataGridObjects : UserControl
    {
        /// <summary>
        /// Read only inside AddColumn. Changing ColumnSizeType after SetData has no effect on
        /// existing columns until SetData runs again.
        /// </summary>
        public enum ColumnSizeTypeEnum
        {
            AutoSize = 0,
            Pixel = 1,
            DisplayedCellsExceptHeader = 2
        }

        /// <summary>
        /// Static, so one value is shared by every grid in the process.
        /// </summary>
        private static ILcm _lcn;

        private readonly DataGridViewer _dataGridView = new DataGridViewer();
        private readonly ToolStrip _toolStrip = new ToolStrip();
        private readonly ContextMenuStrip _popupMenu = new ContextMenuStrip();
        private readonly ToolStripButton _propButton;
        /// <summary>
        /// The property behind each grid column, by column index. AddColumn appends to this list
        /// and to the grid's columns together, and SetData clears both together.
        /// </summary>
        private readonly List<PropertyInfo> _columns = new List<PropertyInfo>();
        /// <summary>
        /// AddItem builds new items of this type, so it stays null (and adding does nothing) until
        /// SetData gets a type.
        /// </summary>
        private Type _itemsType;
        private IList _list;
        private ColumnSizeTypeEnum _columnSizeType = ColumnSizeTypeEnum.AutoSize;
        private bool _showPropertyPage = true;
        private bool _showPopupMenu = true;

        public DataGridObjects()
        {
            _dataGridView.Dock = DockStyle.Fill;
            // New items come only from AddItem, which adds to the list and refills. Without the
            // grid's own blank row, row indices match list indices.
            _dataGridView.AllowUserToAddRows = false;
            _toolStrip.Dock = DockStyle.Top;
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Items.Add(new ToolStripButton("Добавить", Resources.Add, (s, e) => AddItem()));
            _toolStrip.Items.Add(new ToolStripButton("Удалить", Resources.Delete, (s, e) => RemoveSelected()));
            _propButton = new ToolStripButton("Свойства", Resources.Properties, (s, e) => ShowProperties());
            _toolStrip.Items.Add(_propButton);
            _popupMenu.Items.Add("Добавить", Resources.Add, (s, e) => AddItem());
            _popupMenu.Items.Add("Удалить", Resources.Delete, (s, e) => RemoveSelected());
            _dataGridView.ContextMenuStrip = _popupMenu;
            Controls.Add(_dataGridView);
            // WinForms docks the last-added control first. The strip therefore claims the top
            // edge, and the grid fills what is left.
            Controls.Add(_toolStrip);
            // Fires once editing of a cell ends, so the item is updated only once per edit, not on
            // every keystroke.
            _dataGridView.CellEndEdit += (s, e) => WriteCell(e.RowIndex, e.ColumnIndex);
            // Header double clicks arrive with RowIndex -1 and are ignored.
            _dataGridView.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ShowProperties(); };
        }

        /// <summary>
        /// The host's licence; null (no host set it) counts as the full version.
        /// </summary>
        public static ILcm Lcm
        {
            get { return _lcn; }
            set { _lcn = value; }
        }

        public static bool IsFv
        {
            get
            {
                if (Lcm == null)
                    return true;
                return Lcm.IsComplete;
            }
        }

        public event EventHandler CollectionChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewer DataGridView
        {
            get { return _dataGridView; }
        }

        /// <summary>
        /// Path of a saved column layout; this grid keeps it only for its callers.
        /// </summary>
        public string ConfigPath { get; set; }

        public bool AllowUserToAddRows { get { return _dataGridView.AllowUserToAddRows; } set { _dataGridView.AllowUserToAddRows = value; } }
        public bool AllowUserToResizeColumns { get { return _dataGridView.AllowUserToResizeColumns; } set { _dataGridView.AllowUserToResizeColumns = value; } }
        public bool AllowUserToResizeRows { get { return _dataGridView.AllowUserToResizeRows; } set { _dataGridView.AllowUserToResizeRows = value; } }
        public Color BackgroundColor { get { return _dataGridView.BackgroundColor; } set { _dataGridView.BackgroundColor = value; } }
        public bool ColumnHeadersVisible { get { return _dataGridView.ColumnHeadersVisible; } set { _dataGridView.ColumnHeadersVisible = value; } }
        /// <summary>
        /// A second name for ColumnHeadersVisible; both read and write the same grid property.
        /// </summary>
        public bool ShowHeaders { get { return _dataGridView.ColumnHeadersVisible; } set { _dataGridView.ColumnHeadersVisible = value; } }
        public DataGridViewCellStyle DefaultCellStyle { get { return _dataGridView.DefaultCellStyle; } set { _dataGridView.DefaultCellStyle = value; } }
        public DataGridViewEditMode EditMode { get { return _dataGridView.EditMode; } set { _dataGridView.EditMode = value; } }
        public bool MultiSelect { get { return _dataGridView.MultiSelect; } set { _dataGridView.MultiSelect = value; } }
        public bool RowHeadersVisible { get { return _dataGridView.RowHeadersVisible; } set { _dataGridView.RowHeadersVisible = value; } }
        public int RowHeadersWidth { get { return _dataGridView.RowHeadersWidth; } set { _dataGridView.RowHeadersWidth = value; } }
        public DataGridViewSelectionMode SelectionMode { get { return _dataGridView.SelectionMode; } set { _dataGridView.SelectionMode = value; } }
        public bool ShowToolStrip { get { return _toolStrip.Visible; } set { _toolStrip.Visible = value; } }
        /// <summary>
        /// Hides only the tool-strip button. A double click still opens properties while
        /// ShowPropertyPage is true.
        /// </summary>
        public bool HasPropertiesBtn { get { return _propButton.Visible; } set { _propButton.Visible = value; } }
        /// <summary>
        /// When false, ShowProperties returns at once, for the button and for double clicks alike.
        /// </summary>
        public bool ShowPropertyPage { get { return _showPropertyPage; } set { _showPropertyPage = value; } }

        /// <summary>
        /// The grid's tool strip, for a host form's designer to set up.
        /// </summary>
        public ToolStrip ToolStrip { get { return _toolStrip; } }

        /// <summary>
        /// The host's own handling of "properties" for the picked row; when set it replaces the property page.
        /// </summary>
        public Action<object> ShowProperty { get; set; }

        public bool ShowPopupMenu
        {
            get { return _showPopupMenu; }
            set
            {
                _showPopupMenu = value;
                // Detaching the menu removes right-click entirely. Setting true puts back the same
                // menu built in the constructor.
                _dataGridView.ContextMenuStrip = value ? _popupMenu : null;
            }
        }

        public ColumnSizeTypeEnum ColumnSizeType
        {
            get { return _columnSizeType; }
            set { _columnSizeType = value; }
        }

        /// <summary>
        /// The item of the current row (null without rows); setting selects the row of that item.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            get
            {
                var row = _dataGridView.CurrentRow;
                // The index check covers a grid row with no item behind it, such as the blank new
                // row when AllowUserToAddRows is on.
                if (row == null || _list == null || row.Index >= _list.Count)
                    return null;
                return _list[row.Index];
            }
            set
            {
                if (_list == null)
                    return;
                // IndexOf uses the list's equality, so with duplicates the first match is chosen.
                // Null, or an item not in the list, leaves the selection unchanged.
                int index = value == null ? -1 : _list.IndexOf(value);
                if (index < 0 || index >= _dataGridView.RowCount)
                    return;
                _dataGridView.ClearSelection();
                // Setting CurrentCell is what moves the current row that the getter reads. With no
                // columns it is cleared, and the getter then returns null.
                _dataGridView.CurrentCell = _dataGridView.ColumnCount > 0 ? _dataGridView[0, index] : null;
                _dataGridView.Rows[index].Selected = true;
            }
        }

        /// <summary>
        /// Shows the items of list with the [ColumnInfo] properties of typeOfItems as columns.
        /// </summary>
        public void SetData(Type typeOfItems, IList list)
        {
            // Everything is rebuilt on each call. A null type leaves an empty grid with the list
            // still stored, and AddItem then does nothing.
            _itemsType = typeOfItems;
            _list = list;
            _columns.Clear();
            _dataGridView.Columns.Clear();
            if (typeOfItems == null)
                return;
            foreach (var pair in GetColumns(typeOfItems))
                AddColumn(pair.Key, pair.Value);
            FillRows();
        }

        /// <summary>
        /// The visible [ColumnInfo] properties of a type, ordered by ColumnNumber.
        /// </summary>
        private static List<KeyValuePair<ColumnInfo, PropertyInfo>> GetColumns(Type typeOfItems)
        {
            var infos = new List<KeyValuePair<ColumnInfo, PropertyInfo>>();
            foreach (PropertyInfo property in typeOfItems.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var info = (ColumnInfo)Attribute.GetCustomAttribute(property, typeof(ColumnInfo), true);
                if (info != null && info.Visible)
                    infos.Add(new KeyValuePair<ColumnInfo, PropertyInfo>(info, property));
            }
            // A stable sort by ColumnNumber keeps declaration order for equal numbers.
            for (int i = 1; i < infos.Count; i++)
                for (int j = i; j > 0 && infos[j - 1].Key.ColumnNumber > infos[j].Key.ColumnNumber; j--)
                {
                    // Example: ColumnNumbers 3, 1, 3 end as 1, 3, 3, with the two 3s in their
                    // first order. Swapping happens only on a strictly greater number.
                    var t = infos[j];
                    infos[j] = infos[j - 1];
                    infos[j - 1] = t;
                }
            return infos;
        }

        /// <summary>
        /// The grid's rows as text without the control: the report writers (020) take the columns and the cell texts
        /// of a record list from here.
        /// </summary>
        public class Report
        {
            /// <summary>
            /// Parallel lists: _columnInfoList[i] describes _properties[i]. Both are filled and
            /// cleared together in Initialize.
            /// </summary>
            private readonly List<ColumnInfo> _columnInfoList = new List<ColumnInfo>();
            private readonly List<PropertyInfo> _properties = new List<PropertyInfo>();
            private IList _dataList;

            public List<ColumnInfo> ColumnInfoList
            {
                get { return _columnInfoList; }
            }

            public IList DataList
            {
                get { return _dataList; }
            }

            /// <summary>
            /// May be called again for another type; it replaces the columns. The list is only
            /// stored for DataList, and GetObjectData never reads it.
            /// </summary>
            public void Initialize(Type rowType, IList list)
            {
                _columnInfoList.Clear();
                _properties.Clear();
                _dataList = list;
                foreach (var pair in GetColumns(rowType))
                {
                    _columnInfoList.Add(pair.Key);
                    _properties.Add(pair.Value);
                }
            }

            /// <summary>
            /// The record's value of each column as text; a null value gives an empty string.
            /// </summary>
            public string[] GetObjectData(object obj)
            {
                // The array has one entry per column. A null record gives all empty strings.
                var result = new string[_properties.Count];
                for (int i = 0; i < _properties.Count; i++)
                {
                    object value = obj == null ? null : _properties[i].GetValue(obj, null);
                    result[i] = value == null ? string.Empty : value.ToString();
                }
                return result;
            }
        }

        private void AddColumn(ColumnInfo info, PropertyInfo property)
        {
            var column = new DataGridViewTextBoxColumn();
            // The header comes from Text if its string form is non-empty, else from Name, else
            // from the property name. Example: Text "" with Name "Qty" gives the header from
            // "Qty".
            object text = info.Text != null && info.Text.ToString().Length > 0 ? info.Text : info.Name;
            column.HeaderText = text == null ? property.Name : ResourceExtractor.ExtractString(text);
            // A property without a setter is always read-only. Otherwise WriteCell's SetValue
            // would fail on every edit.
            column.ReadOnly = info.ReadOnly || !property.CanWrite;
            switch (_columnSizeType)
            {
                case ColumnSizeTypeEnum.AutoSize:
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // Fill columns split the grid width by weight. Widths 100 and 50 give the
                    // first column two thirds and the second one third.
                    column.FillWeight = info.Width;
                    break;
                case ColumnSizeTypeEnum.Pixel:
                    column.Width = info.Width;
                    break;
                case ColumnSizeTypeEnum.DisplayedCellsExceptHeader:
                    // Sized to the displayed cells only; info.Width and the header text play no
                    // part.
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
                    break;
            }
            // Added in the same order as the grid column, so the indices stay equal.
            _columns.Add(property);
            _dataGridView.Columns.Add(column);
        }

        private void FillRows()
        {
            // Cleared before the checks, so rows from earlier data vanish even when nothing new is
            // filled.
            _dataGridView.Rows.Clear();
            if (_list == null || _columns.Count == 0)
                return;
            foreach (object item in _list)
                FillRow(_dataGridView.Rows[_dataGridView.Rows.Add()], item);
        }

        private void FillRow(DataGridViewRow row, object item)
        {
            for (int i = 0; i < _columns.Count; i++)
            {
                object value = item == null ? null : _columns[i].GetValue(item, null);
                // Cells hold text, not the values themselves. WriteCell therefore always converts
                // from a string.
                row.Cells[i].Value = value == null ? string.Empty : value.ToString();
            }
            // Items without IRecordColor leave the row's style as it was.
            var colored = item as IRecordColor;
            if (colored != null)
            {
                CwColor c = colored.RecordColor;
                row.DefaultCellStyle.ForeColor = Color.FromArgb(c.A, c.R, c.G, c.B);
            }
        }

        private void WriteCell(int rowIndex, int columnIndex)
        {
            // Indices are checked against the list, not the grid, since the list is what gets
            // written.
            if (_list == null || rowIndex < 0 || rowIndex >= _list.Count || columnIndex < 0)
                return;
            object item = _list[rowIndex];
            PropertyInfo property = _columns[columnIndex];
            object cell = _dataGridView[columnIndex, rowIndex].Value;
            try
            {
                // Parsing uses the current culture. For a double property under a culture with a
                // decimal comma, "1,5" becomes 1.5.
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                property.SetValue(item, converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, cell == null ? string.Empty : cell.ToString()), null);
            }
            catch (Exception ex)
            {
                // A value the property cannot take is refused: the row shows the item's value again.
                MessageBox.Show(this, ex.GetBaseException().Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Refilled in both outcomes. On success the cell shows the value as the property now
            // returns it; CollectionChanged is raised in both cases.
            FillRow(_dataGridView.Rows[rowIndex], item);
            OnCollectionChanged();
        }

        private void AddItem()
        {
            if (_list == null || _itemsType == null)
                return;
            // Activator.CreateInstance needs a public parameterless constructor on the item type.
            // The new item goes to the end of the list, and the whole grid is refilled.
            _list.Add(Activator.CreateInstance(_itemsType));
            FillRows();
            OnCollectionChanged();
        }

        private void RemoveSelected()
        {
            // SelectedObject is null without a list, so _list is set past this check.
            object item = SelectedObject;
            if (item == null)
                return;
            // IList.Remove takes the first item equal to the selected one.
            _list.Remove(item);
            FillRows();
            OnCollectionChanged();
        }

        private void ShowProperties()
        {
            object item = SelectedObject;
            if (!_showPropertyPage || item == null)
                return;
            // A host callback replaces the dialog. The row is refilled after the callback returns,
            // so edits it made synchronously show up.
            if (ShowProperty != null)
            {
                ShowProperty(item);
                FillRow(_dataGridView.CurrentRow, item);
                OnCollectionChanged();
                return;
            }
            // ShowDialog blocks until the form closes, so the row is refilled only after the user
            // finishes.
            var upp = new UppForm();
            upp.SelectObject(item);
            upp.ShowDialog();
            FillRow(_dataGridView.CurrentRow, item);
            OnCollectionChanged();
        }

        /// <summary>
        /// The one place CollectionChanged is raised. Every edit, add, remove and property action
        /// ends here.
        /// </summary>
        private void OnCollectionChanged()
        {
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }
    }
}
