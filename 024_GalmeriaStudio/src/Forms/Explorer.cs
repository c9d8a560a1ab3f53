/*
 * Shows a tree and a list side by side in a split container, and selecting an item in the tree
 * fills the list with that item's children. SetRoot adds a root to the tree, and both child
 * controls are exposed for callers to use directly.
 */
namespace Galmeria.Studio.Forms
{
    using System;
    using System.Windows.Forms;
    using Galmeria.Studio.Tree;

    public class Explorer : UserControl
    {
        private System.ComponentModel.IContainer components;
        private SplitContainer _splitContainer;
        private TreeControl _explorerTree;
        private ListControl _explorerList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            _splitContainer = new SplitContainer();
            _explorerTree = new TreeControl();
            _explorerList = new ListControl();
            _splitContainer.Panel1.SuspendLayout();
            _splitContainer.Panel2.SuspendLayout();
            _splitContainer.SuspendLayout();
            SuspendLayout();
            // 
            // _splitContainer
            // 
            _splitContainer.Dock = DockStyle.Fill;
            _splitContainer.Location = new System.Drawing.Point(0, 0);
            _splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel1
            // 
            _splitContainer.Panel1.Controls.Add(_explorerTree);
            // 
            // _splitContainer.Panel2
            // 
            _splitContainer.Panel2.Controls.Add(_explorerList);
            _splitContainer.Size = new System.Drawing.Size(609, 446);
            _splitContainer.SplitterDistance = 292;
            _splitContainer.TabIndex = 0;
            // 
            // _explorerTree
            // 
            _explorerTree.Dock = DockStyle.Fill;
            _explorerTree.Location = new System.Drawing.Point(0, 0);
            _explorerTree.Name = "_explorerTree";
            _explorerTree.SelectedItem = null;
            _explorerTree.Size = new System.Drawing.Size(292, 446);
            _explorerTree.TabIndex = 0;
            _explorerTree.SelectedItemChanged += _explorerTree_SelectedItemChanged;
            // 
            // _explorerList
            // 
            _explorerList.Dock = DockStyle.Fill;
            _explorerList.Location = new System.Drawing.Point(0, 0);
            _explorerList.Name = "_explorerList";
            _explorerList.Size = new System.Drawing.Size(313, 446);
            _explorerList.TabIndex = 0;
            // 
            // Explorer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_splitContainer);
            Name = "Explorer";
            Size = new System.Drawing.Size(609, 446);
            _splitContainer.Panel1.ResumeLayout(false);
            _splitContainer.Panel2.ResumeLayout(false);
            _splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        public Explorer()
        {
            InitializeComponent();
        }

        public void SetRoot(IItem item)
        {
            _explorerTree.AddRoot(item);
        }

        /// <summary>
        /// The list is cleared first, so a leaf or null selection leaves it empty; only an
        /// IItemComposite selection fills it with Children.
        /// </summary>
        void _explorerTree_SelectedItemChanged(object sender, EventArgs e)
        {
            _explorerList.ClearList();
            var selItem = (sender as ITreeControl).SelectedItem;
            var comp = selItem as IItemComposite;
            if (comp == null)
                return;
            _explorerList.Items = comp.Children;
        }

        public ITreeControl ExplorerTree
        {
            get { return _explorerTree; }
        }

        public ListControl ListControl
        {
            get { return _explorerList; }
        }
    }
}
