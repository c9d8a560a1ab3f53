using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.CAE.GUI.TreeAcadObject;
using Galmeria.Studio.Forms;

namespace Galmeria.CAE
{
	partial class TreePropertyPage
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AcadObjectTreeControl _explorerTree;
		private PropertyGridControl _propertyGridControl;

		// Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.splitContainer1 = new SplitContainer();
			this._explorerTree = new AcadObjectTreeControl();
			this._propertyGridControl = new PropertyGridControl();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			base.SuspendLayout();
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this._explorerTree);
			this.splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
			this.splitContainer1.Size = new Size(0x27b, 0x13e);
			this.splitContainer1.SplitterDistance = 0xd3;
			this.splitContainer1.TabIndex = 0;
			this._explorerTree.Dock = DockStyle.Fill;
			this._explorerTree.Location = new Point(0, 0);
			this._explorerTree.Name = "_explorerTree";
			this._explorerTree.ShowItemImage = true;
			this._explorerTree.Size = new Size(0xd3, 0x13e);
			this._explorerTree.TabIndex = 0;
			this._explorerTree.SelectedItemChanged += new System.EventHandler(this._explorerTree_SelectedItemChanged);
			this._propertyGridControl.Dock = DockStyle.Fill;
			this._propertyGridControl.HelpVisible = true;
			this._propertyGridControl.IsReadOnly = false;
			this._propertyGridControl.Location = new Point(0, 0);
			this._propertyGridControl.Name = "_propertyGridControl";
			this._propertyGridControl.SelectedObject = null;
			this._propertyGridControl.SelectedObjects = new object[0];
			this._propertyGridControl.ShowToolStrip = true;
			this._propertyGridControl.Size = new Size(0x1a4, 0x13e);
			this._propertyGridControl.TabIndex = 0;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "TreePropertyPage";
			this.Size = new Size(0x27b, 0x13e);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
