using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Properties;

namespace Galmeria.Studio.DocCore
{
    partial class DataGridDocumentControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridDocumentControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._addItem = new System.Windows.Forms.ToolStripButton();
            this._remItem = new System.Windows.Forms.ToolStripButton();
            this._upItem = new System.Windows.Forms.ToolStripButton();
            this._downItem = new System.Windows.Forms.ToolStripButton();
            this._propItem = new System.Windows.Forms.ToolStripButton();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyToClipBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pastFromClipBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemShowConfig = new System.Windows.Forms.ToolStripMenuItem();
            this._dataGridView = new DataGridViewer();
            this._toolStrip.SuspendLayout();
            this._contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addItem,
            this._remItem,
            this._upItem,
            this._downItem,
            this._propItem});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(367, 25);
            this._toolStrip.TabIndex = 0;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _addItem
            // 
            this._addItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addItem.Image = Resources.Add;
            this._addItem.Name = "_addItem";
            this._addItem.Size = new System.Drawing.Size(23, 22);
            this._addItem.Text = "Добавить строку";
            this._addItem.ToolTipText = "Добавить строку";
            this._addItem.Click += new System.EventHandler(this.AddRow);
            // 
            // _remItem
            // 
            this._remItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._remItem.Image = Resources.Delete;
            this._remItem.Name = "_remItem";
            this._remItem.Size = new System.Drawing.Size(23, 22);
            this._remItem.Text = "Удалить строку";
            this._remItem.Click += new System.EventHandler(this.DeleteRow);
            // 
            // _upItem
            // 
            this._upItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._upItem.Image = Resources.Up;
            this._upItem.Name = "_upItem";
            this._upItem.Size = new System.Drawing.Size(23, 22);
            this._upItem.Text = "Переместить элемент вверх";
            this._upItem.Click += new System.EventHandler(this.UpButtonClick);
            // 
            // _downItem
            // 
            this._downItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._downItem.Image = Resources.Down;
            this._downItem.Name = "_downItem";
            this._downItem.Size = new System.Drawing.Size(23, 22);
            this._downItem.Text = "Переместить элемент вниз";
            this._downItem.Click += new System.EventHandler(this.DownButtonClick);
            // 
            // _propItem
            // 
            this._propItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._propItem.Image = Resources.Properties;
            this._propItem.Name = "_propItem";
            this._propItem.Size = new System.Drawing.Size(23, 22);
            this._propItem.Text = "Свойства";
            this._propItem.Click += new System.EventHandler(this.PropButtonClick);
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addToolStripMenuItem,
            this._deleteToolStripMenuItem,
            this._insertToolStripMenuItem,
            this._copyToClipBoardToolStripMenuItem,
            this._pastFromClipBoardToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemShowConfig});
            this._contextMenuStrip.Name = "contextMenuStrip1";
            this._contextMenuStrip.Size = new System.Drawing.Size(187, 142);
            // 
            // _addToolStripMenuItem
            // 
            this._addToolStripMenuItem.Image = Resources.Add;
            this._addToolStripMenuItem.Name = "_addToolStripMenuItem";
            this._addToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._addToolStripMenuItem.Text = "Добавить строку";
            this._addToolStripMenuItem.Click += new System.EventHandler(this.AddRow);
            // 
            // _deleteToolStripMenuItem
            // 
            this._deleteToolStripMenuItem.Image = Resources.Delete;
            this._deleteToolStripMenuItem.Name = "_deleteToolStripMenuItem";
            this._deleteToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._deleteToolStripMenuItem.Text = "Удалить строку";
            this._deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteRow);
            // 
            // _insertToolStripMenuItem
            // 
            this._insertToolStripMenuItem.Name = "_insertToolStripMenuItem";
            this._insertToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._insertToolStripMenuItem.Text = "Вставить строку";
            this._insertToolStripMenuItem.Click += new System.EventHandler(this.InsertRow);
            // 
            // _copyToClipBoardToolStripMenuItem
            // 
            this._copyToClipBoardToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_copyToClipBoardToolStripMenuItem.Image")));
            this._copyToClipBoardToolStripMenuItem.Name = "_copyToClipBoardToolStripMenuItem";
            this._copyToClipBoardToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._copyToClipBoardToolStripMenuItem.Text = "Копировать в буфер";
            this._copyToClipBoardToolStripMenuItem.Click += new System.EventHandler(this.CopyToClipBoardToolStripMenuItem_Click);
            // 
            // _pastFromClipBoardToolStripMenuItem
            // 
            this._pastFromClipBoardToolStripMenuItem.Image = Resources.Paste;
            this._pastFromClipBoardToolStripMenuItem.Name = "_pastFromClipBoardToolStripMenuItem";
            this._pastFromClipBoardToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._pastFromClipBoardToolStripMenuItem.Text = "Вставить из буфера";
            this._pastFromClipBoardToolStripMenuItem.Click += new System.EventHandler(this.PasteFromClipBoardToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToResizeColumns = false;
            this._dataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.ContextMenuStrip = this._contextMenuStrip;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 25);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(367, 275);
            this._dataGridView.TabIndex = 1;
            // 
            // DataGridDocumentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dataGridView);
            this.Controls.Add(this._toolStrip);
            this.DoubleBuffered = true;
            this.Name = "DataGridDocumentControl";
            this.Size = new System.Drawing.Size(367, 300);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this._contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStrip _toolStrip;
        private DataGridViewer _dataGridView;
        private ToolStripButton _addItem;
        private ToolStripButton _remItem;
        private ToolStripButton _upItem;
        private ToolStripButton _downItem;
        private ToolStripButton _propItem;
        private ContextMenuStrip _contextMenuStrip;
    	private ToolStripMenuItem _addToolStripMenuItem;
    	private ToolStripMenuItem _deleteToolStripMenuItem;
    	private ToolStripMenuItem _insertToolStripMenuItem;
        private ToolStripMenuItem _pastFromClipBoardToolStripMenuItem;
        private ToolStripMenuItem _copyToClipBoardToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
	    private ToolStripMenuItem toolStripMenuItemShowConfig;
    }
}
