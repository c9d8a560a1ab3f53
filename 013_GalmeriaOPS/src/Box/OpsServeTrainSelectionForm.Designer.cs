namespace Galmeria.OPS.Box
{
    partial class OpsServeTrainSelectionForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._saveFormPosition = new Galmeria.Studio.Forms.SaveFormPosition(this.components);
            this._chooseBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._treeControl = new Galmeria.Studio.Forms.TreeControl();
            this.SuspendLayout();
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // _chooseBtn
            // 
            this._chooseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._chooseBtn.Enabled = false;
            this._chooseBtn.Location = new System.Drawing.Point(361, 360);
            this._chooseBtn.Name = "_chooseBtn";
            this._chooseBtn.Size = new System.Drawing.Size(75, 23);
            this._chooseBtn.TabIndex = 7;
            this._chooseBtn.Text = "Выбрать";
            this._chooseBtn.UseVisualStyleBackColor = true;
            this._chooseBtn.Click += new System.EventHandler(this._chooseBtn_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelBtn.Location = new System.Drawing.Point(442, 360);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 6;
            this._cancelBtn.Text = "Отмена";
            this._cancelBtn.UseVisualStyleBackColor = true;
            this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
            // 
            // _treeControl
            // 
            this._treeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(1, 1);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.MultiExtended;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(516, 353);
            this._treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 5;
            this._treeControl.CheckBoxes = true;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // OpsServeTrainSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 388);
            this.Controls.Add(this._chooseBtn);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._treeControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpsServeTrainSelectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выбор обслуживаемого подключения";
            this.ResumeLayout(false);

        }

        #endregion

        private Galmeria.Studio.Forms.SaveFormPosition _saveFormPosition;
        private System.Windows.Forms.Button _chooseBtn;
        private System.Windows.Forms.Button _cancelBtn;
        private Galmeria.Studio.Forms.TreeControl _treeControl;
    }
}
