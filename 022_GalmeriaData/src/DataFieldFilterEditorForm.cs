/*
 * A Windows Forms dialog for editing an ordered list of DbUgoFilter objects that the caller
 * supplies. The caller sets Type and then Filters, and the list box shows the list in the same
 * order. Selecting an item builds a DataTypeFilter from that filter's type, name and filter string
 * and shows it in the property grid. Edits in the grid, and moving to another item, copy the
 * DataTypeFilter's Filter text back into the selected DbUgoFilter. Filters must be set before any
 * filter button is used, because the handlers change that list directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;

namespace Galmeria.Data
{
    public class DataFieldFilterEditorForm : Form
    {
        System.Type _type;
        public System.Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        System.Collections.Generic.List<DbUgoFilter> _filters;
        public System.Collections.Generic.List<DbUgoFilter> Filters
        {
            get { return _filters; }
            set
            {
                _filters = value; OnSetFilters();
            }
        }
        /// <summary>
        /// Appends each filter in list order, so list box index i shows _filters[i]; the move
        /// handlers depend on this match.
        /// </summary>
        void OnSetFilters()
        {
            foreach (var filter in _filters)
                _listBox.Items.Add(filter);
        }
        public DataFieldFilterEditorForm()
        {
            InitializeComponent();

            // These images replace the ones that InitializeComponent loads from resources, so the
            // toolbar icons come from ImageCache.
            _addFilterButton.Image = ImageCache.GetImage(Images.Add);
            _removeFilterButton.Image = ImageCache.GetImage(Images.Delete);

            _addFilterPropButton.Image = ImageCache.GetImage(Images.Add);
            _removeFilterPropButton.Image = ImageCache.GetImage(Images.Delete);

            _upFilterButton.Image = ImageCache.GetImage(Images.MoveUp);
            _downFilterButton.Image = ImageCache.GetImage(Images.MoveDown);

            _propertyGridControl.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }

        /// <summary>
        /// Copies the grid's current filter text into the selected DbUgoFilter. If the first item
        /// property is a FilterNameItemProperty, its value also becomes the filter's name.
        /// RefreshListBox then shows the new name.
        /// </summary>
        void PropertyGrid_PropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            if (_curDbFilter != null && _selectedDataTypeFilter != null)
            {
                _curDbFilter.FilterStr = _selectedDataTypeFilter.Filter;
                if (_selectedDataTypeFilter.ItemType.ItemPropertes.Count > 0 && _selectedDataTypeFilter.ItemType.ItemPropertes[0] is FilterNameItemProperty)
                    _curDbFilter.Name = (_selectedDataTypeFilter.ItemType.ItemPropertes[0] as FilterNameItemProperty).GetValue(null).ToString();
            }
            RefreshListBox();
        }

        /// <summary>
        /// Removing the selected item and inserting it again at the same index makes the list box
        /// redraw its text, for example after a rename. The item is then selected again. This
        /// assumes an item is selected.
        /// </summary>
        void RefreshListBox()
        {
            var i = _listBox.SelectedItem;
            var j = _listBox.SelectedIndex;
            _listBox.Items.RemoveAt(j);
            _listBox.Items.Insert(j,i);
            _listBox.SelectedItem = i;
        }

        /// <summary>
        /// Shows pf in the grid and rebuilds the add-property drop-down from pf.Properties. Passing
        /// null clears the grid and leaves the drop-down empty.
        /// </summary>
        void SetPropertyFilter(DataTypeFilter pf)
        {
            _addFilterPropButton.DropDownItems.Clear();
            _propertyGridControl.SelectObject(pf);
            _selectedDataTypeFilter = pf;
            if (pf == null)
                return;
            foreach (var f in pf.Properties)
            {
                var i = _addFilterPropButton.DropDownItems.Add(f.Text);
                i.DisplayStyle = ToolStripItemDisplayStyle.Text;
                i.Tag = f;
                (i as ToolStripMenuItem).Click += (object sender, EventArgs e) =>
                    {
                        var prop = i.Tag as DataFieldFilter;
                        if (prop == null)
                            return;
                        // Gives the new condition a starting value before it is added. An enum
                        // gets its first declared member, a bool gets false and any other
                        // primitive gets 0. Other types keep their value.
                        var type = prop.GetPropertyType();
                        if (type.IsEnum)
                            prop.Value = type.GetEnumValues().GetValue(0);
                        else if (type.IsValueType && type.IsPrimitive)
                        {
                            if (type == typeof(bool))
                                prop.Value = false;
                            else
                                prop.Value = 0;
                        }
                        // Reads the field when the item is clicked. The drop-down is rebuilt on
                        // every selection, so this is the pf that built the menu.
                        _selectedDataTypeFilter.AddFilter(prop);
                        _propertyGridControl.RefreshPropertyGrid();
                    };
            }
        }

        #region _filterButtons

        private void _addFilterButton_Click(object sender, EventArgs e)
        {
            // Added at the end of both the list and the list box so their indices stay matched.
            // The new filter's type comes from Type.
            DbUgoFilter df = new DbUgoFilter("Новый фильтр");
            df.FilterType = _type;
            _filters.Add(df);
            _listBox.Items.Add(df);
        }

        private void _removeFilterButton_Click(object sender, EventArgs e)
        {
            var f = _listBox.SelectedItem as DbUgoFilter;
            if (f == null)
                return;
            // Clears _selectedDataTypeFilter first, so a selection change raised by the removal
            // does not copy grid text into the filter being removed.
            SetPropertyFilter(null);
            _listBox.Items.Remove(f);
            _filters.Remove(f);
        }

        /// <summary>
        /// Only acts on grid rows backed by a CustomPropertyDescriptor whose item property is a
        /// DataFieldFilterItemProperty. Any other selected row does nothing.
        /// </summary>
        private void _removeFilterPropButton_Click(object sender, EventArgs e)
        {
            if (_propertyGridControl.PropertyGrid.SelectedPropertyDescriptor == null)
                return;

            var descr = _propertyGridControl.PropertyGrid.SelectedPropertyDescriptor as CustomPropertyDescriptor;
            if (descr == null)
                return;

            var prop = descr.ItemProperty as DataFieldFilterItemProperty;
            if (prop == null)
                return;
            
            _selectedDataTypeFilter.RemoveFilter(prop.FilterProp);

            _propertyGridControl.RefreshPropertyGrid();
        }

        /// <summary>
        /// The list item being edited, and the grid's editable view built from it. Both are null
        /// when nothing is selected.
        /// </summary>
        DbUgoFilter _curDbFilter;
        DataTypeFilter _selectedDataTypeFilter;

        private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the previous filter's edits before the selection moves on.
            if (_curDbFilter != null && _selectedDataTypeFilter != null)
                _curDbFilter.FilterStr = _selectedDataTypeFilter.Filter;
            _curDbFilter = _listBox.SelectedItem as DbUgoFilter;
            if (_curDbFilter == null)
            {
                SetPropertyFilter(null);
                return;
            }

            // Builds a new view from the stored fields each time, so only FilterStr and Name carry
            // grid edits between selections.
            SetPropertyFilter(new DataTypeFilter(_curDbFilter.FilterType, _curDbFilter.Name, _curDbFilter.FilterStr));
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _addFilterPropButton_ButtonClick(object sender, EventArgs e)
        {
            _addFilterPropButton.ShowDropDown();
        }

        /// <summary>
        /// With three items, moving up from index 2 removes the filter and inserts it at index 1,
        /// in both the list and the list box. Index 0 returns unchanged.
        /// </summary>
        private void _upFilterButton_Click(object sender, EventArgs e)
        {
            var f = _listBox.SelectedItem as DbUgoFilter;
            if (f == null)
                return;
            int i = _listBox.SelectedIndex;
            if (i - 1 < 0)
                return;
            _filters.Remove(f);
            _filters.Insert(i-1,f);

            _listBox.Items.RemoveAt(i);
            _listBox.Items.Insert(i - 1, f);
            _listBox.SelectedItem = f;
        }

        private void _downFilterButton_Click(object sender, EventArgs e)
        {
            var f = _listBox.SelectedItem as DbUgoFilter;
            if (f == null)
                return;
            int i = _listBox.SelectedIndex;
            // With three items, index 2 gives 3 > 2, so the last item cannot move down.
            if (i + 1 > _listBox.Items.Count-1)
                return;
            _filters.Remove(f);
            _filters.Insert(i + 1, f);

            _listBox.Items.RemoveAt(i);
            _listBox.Items.Insert(i + 1, f);
            _listBox.SelectedItem = f;
        }

        #endregion

        #region Designer

        private IContainer components;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private PropertyGridControl _propertyGridControl;
        private ToolStrip toolStrip1;
        private ToolStripButton _addFilterButton;
        private ToolStripButton _removeFilterButton;
        private ToolStrip toolStrip2;
        private ToolStripSplitButton _addFilterPropButton;
        private ToolStripButton _removeFilterPropButton;
        private ListBox _listBox;
        private Button _closeButton;
        private ToolStripButton _upFilterButton;
        private ToolStripButton _downFilterButton;
        private ToolStripSeparator toolStripSeparator1;
        private SaveFormPosition _saveFormPosition;

        /// <summary>
        /// The components container also holds _saveFormPosition, which was created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataFieldFilterEditorForm));
            this.groupBox1 = new GroupBox();
            this._listBox = new ListBox();
            this.toolStrip1 = new ToolStrip();
            this._addFilterButton = new ToolStripButton();
            this._removeFilterButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._upFilterButton = new ToolStripButton();
            this._downFilterButton = new ToolStripButton();
            this.groupBox2 = new GroupBox();
            this._propertyGridControl = new PropertyGridControl();
            this.toolStrip2 = new ToolStrip();
            this._addFilterPropButton = new ToolStripSplitButton();
            this._removeFilterPropButton = new ToolStripButton();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._closeButton = new Button();
            this._saveFormPosition = new SaveFormPosition(this.components);
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // groupBox1
            this.groupBox1.Controls.Add(this._listBox);
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(310, 400);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Фильтры";

            // _listBox
            this._listBox.Dock = DockStyle.Fill;
            this._listBox.FormattingEnabled = true;
            this._listBox.Location = new Point(3, 41);
            this._listBox.Name = "_listBox";
            this._listBox.Size = new Size(304, 355);
            this._listBox.TabIndex = 2;
            this._listBox.SelectedIndexChanged += new EventHandler(this._listBox_SelectedIndexChanged);

            // toolStrip1
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this._addFilterButton,
                this._removeFilterButton,
                this.toolStripSeparator1,
                this._upFilterButton,
                this._downFilterButton});
            this.toolStrip1.Location = new Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(304, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";

            // _addFilterButton
            this._addFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._addFilterButton.Image = (Image)resources.GetObject("_addFilterButton.Image");
            this._addFilterButton.Name = "_addFilterButton";
            this._addFilterButton.Size = new Size(23, 22);
            this._addFilterButton.Text = "Новый";
            this._addFilterButton.Click += new EventHandler(this._addFilterButton_Click);

            // _removeFilterButton
            this._removeFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._removeFilterButton.Image = (Image)resources.GetObject("_removeFilterButton.Image");
            this._removeFilterButton.Name = "_removeFilterButton";
            this._removeFilterButton.Size = new Size(23, 22);
            this._removeFilterButton.Text = "Удалить";
            this._removeFilterButton.Click += new EventHandler(this._removeFilterButton_Click);

            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);

            // _upFilterButton
            this._upFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._upFilterButton.Image = (Image)resources.GetObject("_upFilterButton.Image");
            this._upFilterButton.Name = "_upFilterButton";
            this._upFilterButton.Size = new Size(23, 22);
            this._upFilterButton.Text = "Вверх";
            this._upFilterButton.Click += new EventHandler(this._upFilterButton_Click);

            // _downFilterButton
            this._downFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._downFilterButton.Image = (Image)resources.GetObject("_downFilterButton.Image");
            this._downFilterButton.Name = "_downFilterButton";
            this._downFilterButton.Size = new Size(23, 22);
            this._downFilterButton.Text = "Вниз";
            this._downFilterButton.Click += new EventHandler(this._downFilterButton_Click);

            // groupBox2
            this.groupBox2.Controls.Add(this._propertyGridControl);
            this.groupBox2.Controls.Add(this.toolStrip2);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(319, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(310, 400);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Фильтр";

            // _propertyGridControl
            this._propertyGridControl.Dock = DockStyle.Fill;
            this._propertyGridControl.HelpVisible = true;
            this._propertyGridControl.IsReadOnly = false;
            this._propertyGridControl.Location = new Point(3, 41);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = false;
            this._propertyGridControl.Size = new Size(304, 356);
            this._propertyGridControl.TabIndex = 0;

            // toolStrip2
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this._addFilterPropButton,
                this._removeFilterPropButton});
            this.toolStrip2.Location = new Point(3, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(304, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";

            // _addFilterPropButton
            this._addFilterPropButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._addFilterPropButton.Image = (Image)resources.GetObject("_addFilterPropButton.Image");
            this._addFilterPropButton.Name = "_addFilterPropButton";
            this._addFilterPropButton.Size = new Size(32, 22);
            this._addFilterPropButton.Text = "Добавить...";
            this._addFilterPropButton.ButtonClick += new EventHandler(this._addFilterPropButton_ButtonClick);

            // _removeFilterPropButton
            this._removeFilterPropButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._removeFilterPropButton.Image = (Image)resources.GetObject("_removeFilterPropButton.Image");
            this._removeFilterPropButton.Name = "_removeFilterPropButton";
            this._removeFilterPropButton.Size = new Size(23, 22);
            this._removeFilterPropButton.Text = "Удалить";
            this._removeFilterPropButton.Click += new EventHandler(this._removeFilterPropButton_Click);

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._closeButton, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(632, 446);
            this.tableLayoutPanel1.TabIndex = 2;

            // _closeButton
            this._closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._closeButton.Location = new Point(542, 418);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new Size(87, 25);
            this._closeButton.TabIndex = 2;
            this._closeButton.Text = "Закрыть";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new EventHandler(this._closeButton_Click);

            // _saveFormPosition
            this._saveFormPosition.OwnerForm = this;

            // DataFieldFilterEditorForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 446);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new Size(640, 480);
            this.Name = "DataFieldFilterEditorForm";
            this.Text = "Фильтр";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
