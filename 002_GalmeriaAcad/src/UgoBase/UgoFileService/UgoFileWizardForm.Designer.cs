using System;

namespace Galmeria.Acad.UgoBase.UgoFileService {
    internal class UgoFileWizardForm : System.Windows.Forms.Form {
        private Galmeria.Studio.Tree.ItemComposite _root;
        private System.ComponentModel.IContainer components = null;
        private Galmeria.Studio.Forms.TreeControl _treeControl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _addFile;
        private System.Windows.Forms.ToolStripButton _remFile;

        public UgoFileWizardForm() {
            this.InitializeComponent();
        }

        public void SetData(Studio.Tree.ItemComposite root) {
            this._root = (root);
            this._treeControl.AddRoot(root);
            this._treeControl.SelectedItem = root;
            this._treeControl.ExpandAll();
            return;
        }

        private void _closeBtn_Click(object sender, EventArgs e) {
                this.Close();
                return;
        }

        private void _addFile_Click(object sender, EventArgs e) {
            using (System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.InitialDirectory = "c:\\";
                ofd.Filter = "dwg files (*.dwg)|*.dwg";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;
                ofd.Multiselect = false;

                if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                string path = ofd.FileName;
                if (!ToolwareModule.UgoBase.AddUgoFile(path))
                    return;

                ToolwareModule.UgoBase.ReloadUgoBase();

                UgoFileItem ugo = new UgoFileItem() { Text = path };

                _root.Children.Add(ugo);
                _treeControl.ExpandAll();

            }
        }

        private void _remFile_Click(object sender, EventArgs e) {
            UgoFileItem ugo = _treeControl.SelectedItem as UgoFileItem;
            if (ugo == null)
                return;

            ToolwareModule.UgoBase.RemUgoFile(ugo.Text);
            _root.Children.Remove(ugo);
            _treeControl.ExpandAll();
            
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e) {
            var i = _treeControl.SelectedItem;
            if (i is UgoRootFileItem) {
                _remFile.Enabled = false;
                return;
            }
            _remFile.Enabled = true;
            return;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._treeControl = new Studio.Forms.TreeControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._addFile = new System.Windows.Forms.ToolStripButton();
            this._remFile = new System.Windows.Forms.ToolStripButton();
            this._closeBtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _treeControl
            // 
            this._treeControl.AllowDragAndDrop = false;
            this._treeControl.CheckBoxes = false;
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.ExpandFilter = null;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.IsReadOnly = false;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new System.Drawing.Point(3, 41);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = Studio.Forms.SelectionModeEnum.Single;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(680, 193);
            this._treeControl.Sorting = Studio.WPF.TreeControl.SortOrder.ASCENDING;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this._treeControl);
            this.groupBox1.Controls.Add(this._toolStrip);
            this.groupBox1.Location = new System.Drawing.Point(4, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(686, 237);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Список файлов";
            // 
            // _toolStrip
            // 
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addFile,
            this._remFile});
            this._toolStrip.Location = new System.Drawing.Point(3, 16);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(680, 25);
            this._toolStrip.TabIndex = 1;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _addFile
            // 
            this._addFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addFile.Image = global::Galmeria.Acad.Properties.Resources.ConnectUgoBaseFile;
            this._addFile.Name = "_addFile";
            this._addFile.Size = new System.Drawing.Size(23, 22);
            this._addFile.Text = "Подключить файл базы УГО";
            this._addFile.Click += new EventHandler(this._addFile_Click);
            // 
            // _remFile
            // 
            this._remFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._remFile.Image = global::Galmeria.Acad.Properties.Resources.RemoveUgoBaseFile;
            this._remFile.Name = "_remFile";
            this._remFile.Size = new System.Drawing.Size(23, 22);
            this._remFile.Text = "Отключить файл базы УГО";
            this._remFile.Click += new EventHandler(this._remFile_Click);
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._closeBtn.Location = new System.Drawing.Point(602, 245);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(88, 23);
            this._closeBtn.TabIndex = 2;
            this._closeBtn.Text = "Закрыть";
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new EventHandler(this._closeBtn_Click);
            // 
            // UgoFileWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 271);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this.groupBox1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(205, 193);
            this.Name = "UgoFileWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Управление файлами баз УГО";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
