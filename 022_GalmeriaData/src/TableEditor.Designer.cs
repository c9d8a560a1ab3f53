namespace Galmeria.Data
{
    partial class TableEditor
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Galmeria.Studio.Forms.Buttons _Buttons;
        private System.Windows.Forms.DataGridView _GridView;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._Buttons = new Galmeria.Studio.Forms.Buttons();
            this._GridView = new System.Windows.Forms.DataGridView();
            this._ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveFormPosition = new Galmeria.Studio.Forms.SaveFormPosition(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._GridView)).BeginInit();
            this._ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Buttons
            // 
            this._Buttons.AskSaveOnFormClose = true;
            this._Buttons.ButtonsFlags = ((Galmeria.Studio.Forms.ButtonsFlags)((Galmeria.Studio.Forms.ButtonsFlags.OK | Galmeria.Studio.Forms.ButtonsFlags.Cancel)));
            this._Buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._Buttons.Location = new System.Drawing.Point(0, 486);
            this._Buttons.Name = "_Buttons";
            this._Buttons.Size = new System.Drawing.Size(742, 30);
            this._Buttons.TabIndex = 0;
            // 
            // _GridView
            // 
            this._GridView.AccessibleRole = System.Windows.Forms.AccessibleRole.HotkeyField;
            this._GridView.AllowUserToOrderColumns = true;
            this._GridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this._GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridView.ContextMenuStrip = this._ContextMenu;
            this._GridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridView.Location = new System.Drawing.Point(0, 0);
            this._GridView.Name = "_GridView";
            this._GridView.Size = new System.Drawing.Size(742, 486);
            this._GridView.TabIndex = 1;
            this._GridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._GridView_DataError);
            this._GridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._GridView_KeyDown);
            // 
            // _ContextMenu
            // 
            this._ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this._ContextMenu.Name = "_ContextMenu";
            this._ContextMenu.Size = new System.Drawing.Size(140, 48);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.copyToolStripMenuItem.Text = "Копировать";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.pasteToolStripMenuItem.Text = "Вставить";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // TableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Controls.Add(this._GridView);
            this.Controls.Add(this._Buttons);
            this.Name = "TableEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Редактирование Таблицы";
            ((System.ComponentModel.ISupportInitialize)(this._GridView)).EndInit();
            this._ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ContextMenuStrip _ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private Galmeria.Studio.Forms.SaveFormPosition _saveFormPosition;
    }
}
