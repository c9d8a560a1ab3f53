/*
 * A user control that shows a tree of items on the left, a property grid at top right and a
 * picture pane below the grid. SetData replaces the tree with one root, expands it and selects the
 * root. Each selection change loads the selected item into the grid and shows its image when the
 * item provides one; otherwise the picture pane is collapsed. A value edited in the grid is
 * persisted by calling Save on the selected object when it implements IItemSave, and SetTreeFilter
 * controls which items the tree shows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Studio.Kit.FormsToWpf;
using Galmeria.Studio.WPF.TreeControl;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    public class CaeImagePropertyPageControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Galmeria.Studio.Forms.TreeControl _treeControl;
        private PropertyGridControl _propertyGridContol;
        private PictureBox _pictureBox;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._treeControl = new Galmeria.Studio.Forms.TreeControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._propertyGridContol = new Galmeria.Studio.Forms.PropertyGridControl();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._treeControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(603, 346);
            this.splitContainer1.SplitterDistance = 211;
            this.splitContainer1.TabIndex = 0;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(0, 0);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.MultiExtended;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(211, 346);
            this._treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this._propertyGridContol);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this._pictureBox);
            this.splitContainer2.Size = new System.Drawing.Size(388, 346);
            this.splitContainer2.SplitterDistance = 170;
            this.splitContainer2.TabIndex = 0;
            // 
            // _propertyGridContol
            // 
            this._propertyGridContol.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGridContol.HelpVisible = true;
            this._propertyGridContol.IsReadOnly = false;
            this._propertyGridContol.Location = new System.Drawing.Point(0, 0);
            this._propertyGridContol.Name = "_propertyGridContol";
            this._propertyGridContol.SelectedObject = null;
            this._propertyGridContol.SelectedObjects = new object[0];
            this._propertyGridContol.ShowToolStrip = true;
            this._propertyGridContol.Size = new System.Drawing.Size(388, 170);
            this._propertyGridContol.TabIndex = 0;
            // 
            // _pictureBox
            // 
            this._pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pictureBox.Location = new System.Drawing.Point(0, 0);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(388, 172);
            this._pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox.TabIndex = 0;
            this._pictureBox.TabStop = false;
            // 
            // CaeImagePropertyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CaeImagePropertyPageControl";
            this.Size = new System.Drawing.Size(603, 346);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public CaeImagePropertyPageControl()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();
            // The inner grid exists only after InitializeComponent, so the subscription must come
            // after it; every edited value then reaches PropertyGridValueChanged.
            this._propertyGridContol.PropertyGrid.PropertyValueChanged += new PropertyGridValueChangedEventHandler(PropertyGridValueChanged);
        }

        public void SetTreeFilter(Predicate<IItem> treeFilter)
        {
            _treeControl.VisibilityFilter = treeFilter;
        }

        public void SetData(ItemComposite root)
        {
            _treeControl.ClearTree();
            _treeControl.AddRoot(root);
            _treeControl.ExpandAll();
            // Selecting the root raises SelectedItemChanged, so the grid and picture fill at once
            // without a separate call.
            _treeControl.SelectedItem = root;
        }

        private void PropertyGridValueChanged(object sender, EventArgs e)
        {
            // Objects that do not implement IItemSave can still be edited in the grid, but nothing
            // is saved here.
            if (this._propertyGridContol.SelectedObject is IItemSave)
                ((IItemSave)this._propertyGridContol.SelectedObject).Save();
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            IItem item = _treeControl.SelectedItem;
            // An empty selection clears the grid and the image but leaves the picture pane's
            // collapsed state as it was.
            if (item == null)
            {
                _propertyGridContol.SelectObject(null);
                _pictureBox.Image = null;
                return;
            }

            _propertyGridContol.SelectObject(item);
            
            if (item is IPropertyGridImageProvider)
            {
                IPropertyGridImageProvider provider = (item as IPropertyGridImageProvider);

                // The provider's image goes through ConvertBack so the PictureBox can show it; a
                // null result collapses Panel2 and the grid takes the full height.
                _pictureBox.Image = global::Studio.Kit.WPF.ImageConverter.ConvertBack(provider.PropertyGridImage);
                if (_pictureBox.Image != null)
                    splitContainer2.Panel2Collapsed = false;
                else
                    splitContainer2.Panel2Collapsed = true;
            }
            else
                splitContainer2.Panel2Collapsed = true;
        }
    }
}
