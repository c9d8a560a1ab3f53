/*
 * A Windows Forms user control that shows a WPF grid of objects by placing it in an ElementHost
 * docked to fill the control. Most properties, events and methods pass straight through to the
 * hosted _dataGridObjects instance, so Forms code can drive the WPF grid without touching WPF
 * types. That instance is created in InitializeComponent during construction, and every
 * pass-through member dereferences it. A few members convert between the two toolkits: colours are
 * copied channel by channel, the row header width is cast from double to int, and selection modes
 * are mapped between the Forms and WPF enums.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using static Galmeria.Studio.WPF.DataGridObjects.DataGridObjects;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.DataGridObjects;
using Galmeria.Reflection;

#endregion

namespace Galmeria.Studio.FormsToWPF.DataGridObjects
{
    public class FormsToWpfDataGridObjects : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Callback delegates are stored on the hosted grid, not here, so the getter returns
        /// whatever the grid currently holds, including a value the grid set itself.
        /// </summary>
        public AddItemFunc AddItem
        {
            get { return _dataGridObjects.AddItem; }
            set { _dataGridObjects.AddItem = value; }
        }
        public RemoveItemFunc OnRemoveItem
        {
            get { return _dataGridObjects.OnRemoveItem; }
            set { _dataGridObjects.OnRemoveItem = value; }
        }
        public ConfirmRemoveItemFunc OnConfirmRemove
        {
            get { return _dataGridObjects.OnConfirmRemove; }
            set { _dataGridObjects.OnConfirmRemove = value; }
        }
        public ShowPropertyFunc ShowProperty
        {
            get { return _dataGridObjects.ShowProperty; }
            set { _dataGridObjects.ShowProperty = value; }
        }
        

        /// <summary>
        /// InitializeComponent must run before any other member is used, because every pass-through
        /// member reads _dataGridObjects, which stays null until then.
        /// </summary>
        public FormsToWpfDataGridObjects()
        {
            InitializeComponent();
        }

        public bool AllowUserToResizeColumns
        {
            get
            {
                return _dataGridObjects.AllowUserToResizeColumns;
            }
            set
            {
                _dataGridObjects.AllowUserToResizeColumns = value;
            }
        }

        public bool AllowUserToResizeRows
        {
            get
            {
                return _dataGridObjects.AllowUserToResizeRows;
            }
            set
            {
                _dataGridObjects.AllowUserToResizeRows = value;
            }
        }

        public bool ShowPropertyPage
        {
            get
            {
                return _dataGridObjects.ShowPropertyPage;
            }
            set
            {
                _dataGridObjects.ShowPropertyPage = value;
            }
        }

        /// <summary>
        /// The Forms-style name maps onto the grid's ToolBarVisible flag.
        /// </summary>
        public bool ShowToolStrip
        {
            get
            {
                return _dataGridObjects.ToolBarVisible;
            }
            set
            {
                _dataGridObjects.ToolBarVisible = value;
            }
        }

        public DataGridViewEditMode EditMode
        {
            get
            {
                return DataGridViewEditMode.EditOnKeystrokeOrF2;
            }
            set
            {
            }
        }

        public bool AllowUserToAddRows
        {
            get
            {
                return _dataGridObjects.AllowUserToAddRows;
            }
            set
            {
                _dataGridObjects.AllowUserToAddRows = value;
            }
        }

        public bool RowHeadersVisible
        {
            get
            {
                return _dataGridObjects.RowHeadersVisible;
            }
            set
            {
                _dataGridObjects.RowHeadersVisible = value;
            }
        }

        /// <summary>
        /// The WPF width is a double and the cast truncates it, so a width of 40.7 reads back as
        /// 40; the setter widens the int with no loss.
        /// </summary>
        public int RowHeadersWidth
        {
            get { return (int)_dataGridObjects.RowHeadersWidth; }
            set { _dataGridObjects.RowHeadersWidth = value; }
        }
        
        /// <summary>
        /// ShowHeaders and ColumnHeadersVisible both read and write the same ColumnHeadersVisible
        /// flag on the grid, so they always agree.
        /// </summary>
        public bool ShowHeaders
        {
            get { return _dataGridObjects.ColumnHeadersVisible; }
            set { _dataGridObjects.ColumnHeadersVisible = value; }
        }

        public ColumnSizeTypeEnum ColumnSizeType
        {
            get { return _dataGridObjects.ColumnSizeType; }
            set { _dataGridObjects.ColumnSizeType = value; }
        }

        public bool ColumnHeadersVisible
        {
            get { return _dataGridObjects.ColumnHeadersVisible; }
            set { _dataGridObjects.ColumnHeadersVisible = value; }
        }

        public System.Drawing.Color BackgroundColor
        {
            get
            {
                // Only a SolidColorBrush has a single colour to report; a null background or any
                // other brush type falls through to Color.Empty.
                if (_dataGridObjects.Background is SolidColorBrush)
                {
                    System.Windows.Media.Color c = (_dataGridObjects.Background as SolidColorBrush).Color;
                    // The channels are copied one to one, so a WPF colour with A=255, R=10, G=20,
                    // B=30 becomes the Drawing colour with the same four bytes.
                    return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
                }
                return System.Drawing.Color.Empty;
            }
            set
            {
                // Every set builds a new brush. Setting Color.Empty gives a brush with all four
                // channels at 0, and the getter then returns FromArgb(0,0,0,0), which does not
                // compare equal to Color.Empty.
                _dataGridObjects.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        /// <summary>
        /// Handlers are attached to the hosted grid's event, so the grid holds the subscription.
        /// Removing a handler only works with the same delegate that was added.
        /// </summary>
        public event EventHandler CollectionChanged
        {
            add { _dataGridObjects.CollectionChanged += value; }
            remove { _dataGridObjects.CollectionChanged -= value; }
        }
        
        public event EventHandler SelectionChanged
        {
            add { _dataGridObjects.SelectionChanged += value; }
            remove { _dataGridObjects.SelectionChanged -= value; }
        }

        public bool ShowPopupMenu
        {
            get { return _dataGridObjects.ShowPopupMenu; }
            set { _dataGridObjects.ShowPopupMenu = value; }
        }

        public bool MultiSelect
        {
            get { return _dataGridObjects.MultiSelect; }
            set { _dataGridObjects.MultiSelect = value; }
        }

        public DataGridViewSelectionMode SelectionMode
        {
            get
            {
                // Cell maps to CellSelect and CellOrRowHeader maps to RowHeaderSelect; any other
                // unit, such as FullRow, reads back as FullRowSelect.
                if (_dataGridObjects.SelectionMode == System.Windows.Controls.DataGridSelectionUnit.Cell)
                    return DataGridViewSelectionMode.CellSelect;
                else if (_dataGridObjects.SelectionMode == System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader)
                    return DataGridViewSelectionMode.RowHeaderSelect;
                else
                    return DataGridViewSelectionMode.FullRowSelect;
            }
            set
            {
                switch (value)
                {
                    case DataGridViewSelectionMode.CellSelect:
                        _dataGridObjects.SelectionMode = System.Windows.Controls.DataGridSelectionUnit.Cell;
                        break;
                    case DataGridViewSelectionMode.RowHeaderSelect:
                        _dataGridObjects.SelectionMode = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
                        break;
                    case DataGridViewSelectionMode.FullRowSelect:
                        _dataGridObjects.SelectionMode = System.Windows.Controls.DataGridSelectionUnit.FullRow;
                        break;
                }
            }
        }

        /// <summary>
        /// The column-description type argument is fixed to ColumnInfo, so callers supply only the
        /// item type and the list.
        /// </summary>
        public void SetData(Type typeOfItems, IList list)
        {
            _dataGridObjects.SetData<ColumnInfo>(typeOfItems, list);
        }

        public void ClearSelection()
        {
            _dataGridObjects.ClearSelection();
        }

        public void ClearControl()
        {
            _dataGridObjects.ClearControl();
        }

        /// <summary>
        /// This reads and writes the grid's SelectedItem.
        /// </summary>
        public object SelectedObject
        {
            get { return _dataGridObjects.SelectedItem; }
            set { _dataGridObjects.SelectedItem = value; }
        }
        
        public DataGridViewCellStyle DefaultCellStyle
        {
            get
            {
                return new DataGridViewCellStyle();
            }
            set
            {
            }
        }

        public void AddButton(ContextMenuCommandItem item)
        {
            _dataGridObjects.AddButton(item);
        }

        public ToolStrip ToolStrip
        {
            get
            {
                return new ToolStrip();
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The host is the Forms control added to this control's Controls collection, and the WPF
        /// grid is its Child.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private Galmeria.Studio.WPF.DataGridObjects.DataGridObjects _dataGridObjects;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed explicitly here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Control.Dispose also disposes child controls, which covers _elementHost
            // added in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._dataGridObjects = new Galmeria.Studio.WPF.DataGridObjects.DataGridObjects();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(150, 150);
            this._elementHost.TabIndex = 0;
            this._elementHost.Child = this._dataGridObjects;
            // 
            // FormsToWpfDataGridObjects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._elementHost);
            this.Name = "FormsToWpfDataGridObjects";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
