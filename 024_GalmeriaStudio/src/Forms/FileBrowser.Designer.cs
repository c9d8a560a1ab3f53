namespace Galmeria.Studio.Forms {
  partial class FileBrowser {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this._toolStrip = new System.Windows.Forms.ToolStrip();
      this._addFileButton = new System.Windows.Forms.ToolStripButton();
      this._AddFolderButton = new System.Windows.Forms.ToolStripButton();
      this._openFileButton = new System.Windows.Forms.ToolStripButton();
      this._removeButton = new System.Windows.Forms.ToolStripButton();
      this._treeControl = new Galmeria.Studio.WPF.TreeControl();
      this._toolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // _toolStrip
      // 
      this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addFileButton,
            this._AddFolderButton,
            this._openFileButton,
            this._removeButton});
      this._toolStrip.Location = new System.Drawing.Point(0, 0);
      this._toolStrip.Name = "_toolStrip";
      this._toolStrip.Size = new System.Drawing.Size(323, 25);
      this._toolStrip.TabIndex = 1;
      this._toolStrip.Text = "toolStrip1";
      // 
      // _addFileButton
      // 
      this._addFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._addFileButton.Image = global::Galmeria.Studio.Properties.Resources.NewFile;
      this._addFileButton.Name = "_addFileButton";
      this._addFileButton.Size = new System.Drawing.Size(23, 22);
      this._addFileButton.Text = "toolStripButton1";
      // 
      // _AddFolderButton
      // 
      this._AddFolderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._AddFolderButton.Image = global::Galmeria.Studio.Properties.Resources.NewFolder;
      this._AddFolderButton.Name = "_AddFolderButton";
      this._AddFolderButton.Size = new System.Drawing.Size(23, 22);
      this._AddFolderButton.Text = "AddFolder";
      this._AddFolderButton.ToolTipText = "Добавить папку";
      // 
      // _openFileButton
      // 
      this._openFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._openFileButton.Image = global::Galmeria.Studio.Properties.Resources.OpenFile;
      this._openFileButton.Name = "_openFileButton";
      this._openFileButton.Size = new System.Drawing.Size(23, 22);
      this._openFileButton.Text = "toolStripButton2";
      // 
      // _removeButton
      // 
      this._removeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._removeButton.Image = global::Galmeria.Studio.Properties.Resources.Delete;
        this._removeButton.Name = "_removeButton";
        this._removeButton.Size = new System.Drawing.Size(23, 22);
        this._removeButton.Text = "toolStripButton1";
        // 
      // _treeControl
      // 
      this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._treeControl.Location = new System.Drawing.Point(0, 25);
      this._treeControl.Name = "_treeControl";
      this._treeControl.ShowImages = true;
      this._treeControl.Size = new System.Drawing.Size(323, 298);
      this._treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
      this._treeControl.TabIndex = 0;
      // 
      // FileBrowser
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._treeControl);
      this.Controls.Add(this._toolStrip);
      this.Name = "FileBrowser";
      this.Size = new System.Drawing.Size(323, 323);
      this._toolStrip.ResumeLayout(false);
      this._toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
        #endregion
    }

    private System.Windows.Forms.ToolStripButton _AddFolderButton;
    private System.Windows.Forms.ToolStripButton _addFileButton;
    private System.Windows.Forms.ToolStripButton _openFileButton;
    private System.Windows.Forms.ToolStripButton _removeButton;
    private System.Windows.Forms.ToolStrip _toolStrip; 
    private Galmeria.Studio.WPF.TreeControl _treeControl;
    #endregion
  }
}
