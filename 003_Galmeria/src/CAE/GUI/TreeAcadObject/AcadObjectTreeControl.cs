/*
 * Wraps a tree control so it can show hierarchies of IAcadObject. AddRoot turns each object into
 * an ItemContainer with ItemContainerAT.Build, and SelectedItem maps between those tree items and
 * the objects that own them, in both directions. Most properties pass straight through to the
 * inner tree. The inner tree's selection event is raised again as this control's
 * SelectedItemChanged, with this control as sender.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Studio.Kit.FormsToWpf;
using Galmeria.Acad;
using Galmeria.Studio.Forms;
using Galmeria.Studio.WPF.TreeControl;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE.GUI.TreeAcadObject
{
    public class AcadObjectTreeControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Galmeria.Studio.Forms.TreeControl _tree;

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
            this._tree = new Galmeria.Studio.Forms.TreeControl();
            this.SuspendLayout();
            // 
            // _tree
            // 
            this._tree.AllowDragAndDrop = false;
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.EditTextOnF2 = false;
            this._tree.ExpandFilter = null;
            this._tree.VisibilityFilter = null;
            this._tree.IsReadOnly = false;
            this._tree.ItemSorter = null;
            this._tree.Location = new System.Drawing.Point(0, 0);
            this._tree.Name = "_tree";
            this._tree.PropertyGrid = null;
            this._tree.SelectedItem = null;
            this._tree.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.Single;
            this._tree.ShowColapseChildrenButton = false;
            this._tree.ShowImages = false;
            this._tree.ShowItemImage = false;
            this._tree.Size = new System.Drawing.Size(483, 523);
            this._tree.SortTable = null;
            this._tree.TabIndex = 0;
            // 
            // AcadObjectTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tree);
            this.Name = "AcadObjectTreeControl";
            this.Size = new System.Drawing.Size(483, 523);
            this.ResumeLayout(false);
        }

        #endregion

        public AcadObjectTreeControl()
        {
            InitializeComponent();
            // Replaces the designer's Single selection mode with MultiExtended after
            // InitializeComponent runs.
            _tree.SelectionMode = SelectionModeEnum.MultiExtended;

            this._tree.SelectedItemChanged += new EventHandler(_treeControl_SelectedItemChanged);
        }


        public void AddRoot(IAcadObject obj)
        {
            // SelectedItem works only with ItemContainer items, so roots must be added through
            // this method rather than directly on the inner tree.
            ItemContainer item = ItemContainerAT.Build(obj);
            _tree.AddRoot(item);   
        }


        public IComparer<IItem> ItemSorter
        {
            get { return _tree.ItemSorter; }
            set { _tree.ItemSorter = value; }
        }

        public Galmeria.Studio.WPF.TreeControl.SortOrder Sorting
        {
            get { return _tree.Sorting; }
            set { _tree.Sorting = value; }
        }

        public IAcadObject SelectedItem
        {
            get
            {
                var item = _tree.SelectedItem as ItemContainer;
                // Returns null when nothing is selected, when the selection is not an
                // ItemContainer, or when its owner is not an AcadObject.
                return item == null ? null : (item).ContainerOwner as AcadObject;
            }
            set
            {
                // Roots are searched in order and the search stops at the first match; if no item
                // owns the value, the selection stays unchanged.
                foreach (IItem root in _tree.RootList)
                    if (SetSelectedItem(root, value))
                        return;
            }
        }

        /// <summary>
        /// Depth-first search that selects the first ItemContainer whose ContainerOwner equals obj
        /// and returns true. A node that is not an ItemContainer returns false, so its subtree is
        /// never searched.
        /// </summary>
        private bool SetSelectedItem(IItem root, IAcadObject obj)
        {
            ItemContainer item = root as ItemContainer;
            if (item == null) return false;

            if (item.ContainerOwner == obj)
            {
                _tree.SelectedItem = item;
                return true;
            }
            else
            {
                foreach (IItem child in item.Children)
                    if (SetSelectedItem(child, obj))
                        return true;
            }
            return false;
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Subscribers get this control as sender and empty args, so they read the new
            // selection through SelectedItem.
            if (this.SelectedItemChanged != null)
                this.SelectedItemChanged(this, EventArgs.Empty);
        }

        public void ClearTree()
        {
            _tree.ClearTree();
        }

        public void ExpandAll()
        {
            _tree.ExpandAll();
        }

        public ToolStripContainer ToolBar
        {
            get { return _tree.ToolBar; }
        }

        public bool ShowItemImage
        {
            get { return _tree.ShowItemImage; }
            set { _tree.ShowItemImage = value; }
        }

        /// <summary>
        /// Maps to the inner tree's VisibilityFilter; items for which the predicate returns false
        /// are hidden.
        /// </summary>
        public Predicate<IItem> Filter
        {
            get { return _tree.VisibilityFilter; }
            set { _tree.VisibilityFilter = value; }
        }

        public bool ShowImages
        {
            get { return _tree.ShowImages; }
            set { _tree.ShowImages = value; }
        }

        public bool CheckBoxes
        {
            get { return _tree.CheckBoxes; }
            set { _tree.CheckBoxes = value; }
        }

        public event EventHandler SelectedItemChanged;
    }
}
