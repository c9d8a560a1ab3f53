namespace Galmeria.Et
{
    partial class EtModelDevicePanel
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._connectedObjTreeControl = new Galmeria.Et.ConnectedObjTreeControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._roomTreeControl = new Galmeria.Studio.Forms.TreeControl();
            this._roomToolStrip = new System.Windows.Forms.ToolStrip();
            this._attachObjToFiderButton = new System.Windows.Forms.ToolStripButton();
            this._autoAttachButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._viewRoomButton = new System.Windows.Forms.ToolStripButton();
            this._viewBuildingButton = new System.Windows.Forms.ToolStripButton();
            this._viewDeviceButton = new System.Windows.Forms.ToolStripButton();
            this._propertyGridControl = new Galmeria.Studio.Forms.PropertyGridControl();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this._roomToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Panel1.Controls.Add(this._connectedObjTreeControl);
            this._splitContainer.Panel2.Controls.Add(this.splitContainer2);
            this._splitContainer.Size = new System.Drawing.Size(671, 455);
            this._splitContainer.SplitterDistance = 182;
            this._splitContainer.TabIndex = 1;
            // 
            // _connectedObjTreeControl
            // 
            this._connectedObjTreeControl.AcadNet = null;
            this._connectedObjTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._connectedObjTreeControl.Location = new System.Drawing.Point(0, 0);
            this._connectedObjTreeControl.Name = "_connectedObjTreeControl";
            this._connectedObjTreeControl.Size = new System.Drawing.Size(182, 455);
            this._connectedObjTreeControl.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this._roomTreeControl);
            this.splitContainer2.Panel1.Controls.Add(this._roomToolStrip);
            this.splitContainer2.Panel2.Controls.Add(this._propertyGridControl);
            this.splitContainer2.Size = new System.Drawing.Size(485, 455);
            this.splitContainer2.SplitterDistance = 235;
            this.splitContainer2.TabIndex = 0;
            // 
            // _roomTreeControl
            // 
            this._roomTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._roomTreeControl.ExpandFilter = null;
            this._roomTreeControl.VisibilityFilter = null;
            this._roomTreeControl.ItemSorter = null;
            this._roomTreeControl.Location = new System.Drawing.Point(0, 25);
            this._roomTreeControl.Name = "_roomTreeControl";
            this._roomTreeControl.SelectedItem = null;
            this._roomTreeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.MultiExtended;
            this._roomTreeControl.ShowImages = true;
            this._roomTreeControl.ShowNodeToolTips = true;
            this._roomTreeControl.Size = new System.Drawing.Size(235, 430);
            this._roomTreeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
            this._roomTreeControl.TabIndex = 5;
            // 
            // _roomToolStrip
            // 
            this._roomToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._roomToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._attachObjToFiderButton,
            this._autoAttachButton,
            this.toolStripSeparator1,
            this._viewRoomButton,
            this._viewBuildingButton,
            this._viewDeviceButton});
            this._roomToolStrip.Location = new System.Drawing.Point(0, 0);
            this._roomToolStrip.Name = "_roomToolStrip";
            this._roomToolStrip.Size = new System.Drawing.Size(235, 25);
            this._roomToolStrip.TabIndex = 6;
            // 
            // _attachObjToFiderButton
            // 
            this._attachObjToFiderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._attachObjToFiderButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.DoubleLeftArrowHS;
            this._attachObjToFiderButton.Name = "_attachObjToFiderButton";
            this._attachObjToFiderButton.Size = new System.Drawing.Size(23, 22);
            this._attachObjToFiderButton.Text = "Подключить";
            this._attachObjToFiderButton.Click += new System.EventHandler(this.OnAttachObjToFiderButtonClick);
            // 
            // _autoAttachButton
            // 
            this._autoAttachButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._autoAttachButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.AutoRoomAdd;
            this._autoAttachButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._autoAttachButton.Name = "_autoAttachButton";
            this._autoAttachButton.Size = new System.Drawing.Size(23, 22);
            this._autoAttachButton.Text = "Автоматическое распределение объектов по помещению";
            this._autoAttachButton.Click += new System.EventHandler(this.OnAutoAttachButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _viewRoomButton
            // 
            this._viewRoomButton.Checked = true;
            this._viewRoomButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this._viewRoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._viewRoomButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.RoomCircle;
            this._viewRoomButton.Name = "_viewRoomButton";
            this._viewRoomButton.Size = new System.Drawing.Size(23, 22);
            this._viewRoomButton.Text = "По помещениям";
            this._viewRoomButton.Click += new System.EventHandler(this.OnViewButtonClick);
            // 
            // _viewBuildingButton
            // 
            this._viewBuildingButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._viewBuildingButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.TreeView;
            this._viewBuildingButton.Name = "_viewBuildingButton";
            this._viewBuildingButton.Size = new System.Drawing.Size(23, 22);
            this._viewBuildingButton.Text = "По зданиям";
            this._viewBuildingButton.Click += new System.EventHandler(this.OnViewButtonClick);
            // 
            // _viewDeviceButton
            // 
            this._viewDeviceButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._viewDeviceButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.List;
            this._viewDeviceButton.Name = "_viewDeviceButton";
            this._viewDeviceButton.Size = new System.Drawing.Size(23, 22);
            this._viewDeviceButton.Text = "Оборудование";
            this._viewDeviceButton.Click += new System.EventHandler(this.OnViewButtonClick);
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.Size = new System.Drawing.Size(246, 455);
            this._propertyGridControl.TabIndex = 0;
            // 
            // EtModelDevicePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitContainer);
            this.Name = "EtModelDevicePanel";
            this.Size = new System.Drawing.Size(671, 455);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this._roomToolStrip.ResumeLayout(false);
            this._roomToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer _splitContainer;
        private Galmeria.Et.ConnectedObjTreeControl _connectedObjTreeControl;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Galmeria.Studio.Forms.TreeControl _roomTreeControl;
        private System.Windows.Forms.ToolStrip _roomToolStrip;
        private System.Windows.Forms.ToolStripButton _attachObjToFiderButton;
        private System.Windows.Forms.ToolStripButton _autoAttachButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _viewRoomButton;
        private System.Windows.Forms.ToolStripButton _viewBuildingButton;
        private System.Windows.Forms.ToolStripButton _viewDeviceButton;
        private Galmeria.Studio.Forms.PropertyGridControl _propertyGridControl;
    }
}
