/*
 * Hosts a WPF tree inside a WinForms UserControl so that WinForms forms can use it through
 * ITreeControl. The constructor builds the nesting: a ToolStripContainer fills the control, and
 * its content panel holds an ElementHost whose child is the WPF tree. The WPF selection, key and
 * mouse-up events are turned into WinForms events raised with this control as sender. The other
 * events are attached straight to the WPF tree. Properties and methods pass straight through, so
 * all tree state lives in the WPF tree and none of it is kept here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using WpfTreeControl = Galmeria.Studio.WPF.TreeControl.TreeControl;

namespace Studio.Kit.FormsToWpf
{
    /// <summary>
    /// The WPF TreeControl hosted in a WinForms control, under a tool strip container (ToolBar) that callers add
    /// their strips to. Everything else is passed on to the WPF tree.
    /// </summary>
    public class FormsToWpfTreeControl : UserControl, ITreeControl
    {
        /// <summary>
        /// Created with the control and kept for its whole life. Every pass-through member below
        /// reads or writes this one instance.
        /// </summary>
        private readonly WpfTreeControl _treeControl = new WpfTreeControl();
        private readonly ToolStripContainer _toolBar = new ToolStripContainer();

        public FormsToWpfTreeControl()
        {
            _toolBar.Dock = DockStyle.Fill;
            // The ElementHost bridges WPF into WinForms. Putting it in ContentPanel rather than
            // directly in Controls leaves the container's edge panels free for the tool strips
            // that callers add through ToolBar.
            _toolBar.ContentPanel.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = _treeControl });
            Controls.Add(_toolBar);
            // Re-raised with this control as sender and empty args, so subscribers never see the
            // WPF tree or its selection arguments.
            _treeControl.SelectionChanged += (s, e) =>
            {
                if (SelectedItemChanged != null) SelectedItemChanged(this, EventArgs.Empty);
            };
            // The WPF Key is mapped to a virtual-key code, whose value matches the WinForms Keys
            // member, and is then OR'd with the current Control.ModifierKeys. For example, Ctrl+C
            // gives Keys.C | Keys.Control.
            _treeControl.KeyDown += (s, e) =>
            {
                if (TreeKeyDown != null)
                    TreeKeyDown(this, new KeyEventArgs((Keys)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key) | ModifierKeys));
            };
            _treeControl.MouseUp += (s, e) =>
            {
                // Returns early when nobody listens, so no position is computed.
                if (TreeMouseUp == null) return;
                // The position is taken relative to the WPF tree, in WPF units, and is truncated
                // to int by the casts below.
                System.Windows.Point point = e.GetPosition(_treeControl);
                // Only the right button is told apart; any other button is reported as Left. The
                // click count is always 1 and the wheel delta 0.
                MouseButtons button = e.ChangedButton == System.Windows.Input.MouseButton.Right ? MouseButtons.Right : MouseButtons.Left;
                TreeMouseUp(this, new MouseEventArgs(button, 1, (int)point.X, (int)point.Y, 0));
            };
        }

        /// <summary>A key pressed in the tree, as a WinForms key.</summary>
        public event EventHandler<KeyEventArgs> TreeKeyDown;

        /// <summary>A mouse button released over the tree, at the point in the tree.</summary>
        public event MouseEventHandler TreeMouseUp;

        /// <summary>
        /// These two attributes keep the designer from listing the member or writing it into
        /// designer files. The same pair sits on the other object-valued members below.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WpfTreeControl TreeControl
        {
            get { return _treeControl; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripContainer ToolBar
        {
            get { return _toolBar; }
        }

        /// <summary>
        /// Raised only from the handler attached in the constructor.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// These accessors add and remove handlers on the WPF tree itself, so this control never
        /// raises these events. Handlers get whatever sender the WPF tree passes.
        /// </summary>
        public event EventHandler PropertyGridChanged
        {
            add { _treeControl.PropertyGridChanged += value; }
            remove { _treeControl.PropertyGridChanged -= value; }
        }

        public event EventHandler DblClick
        {
            add { _treeControl.DblClick += value; }
            remove { _treeControl.DblClick -= value; }
        }

        public event EventHandler ItemClick
        {
            add { _treeControl.ItemClick += value; }
            remove { _treeControl.ItemClick -= value; }
        }

        /// <summary>Same as ShowItemImage.</summary>
        public bool ShowImages
        {
            // ShowImages and ShowItemImage share one setting on the WPF tree, so setting either
            // one changes both.
            get { return _treeControl.ShowItemImage; }
            set { _treeControl.ShowItemImage = value; }
        }

        public bool ShowItemImage
        {
            get { return _treeControl.ShowItemImage; }
            set { _treeControl.ShowItemImage = value; }
        }

        /// <summary>Kept for the designer files; the WPF tree has no drag and drop.</summary>
        public bool AllowDragAndDrop { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IItem SelectedItem
        {
            get { return _treeControl.SelectedItem; }
            set { _treeControl.SelectedItem = value; }
        }

        public string SelectedItemPath
        {
            get { return _treeControl.SelectedItemPath; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComparer<IItem> ItemSorter
        {
            get { return _treeControl.ItemSorter; }
            set { _treeControl.ItemSorter = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Predicate<IItem> VisibilityFilter
        {
            get { return _treeControl.VisibilityFilter; }
            set { _treeControl.VisibilityFilter = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Predicate<IItem> Filter
        {
            get { return _treeControl.Filter; }
            set { _treeControl.Filter = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Predicate<IItem> ExpandFilter
        {
            get { return _treeControl.ExpandFilter; }
            set { _treeControl.ExpandFilter = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<IItem> RootList
        {
            get { return _treeControl.RootList; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISortTableItem SortTable
        {
            get { return _treeControl.SortTable; }
            set { _treeControl.SortTable = value; }
        }

        public bool ShowColapseChildrenButton
        {
            get { return _treeControl.ShowColapseChildrenButton; }
            set { _treeControl.ShowColapseChildrenButton = value; }
        }

        public bool EditTextOnF2
        {
            get { return _treeControl.EditTextOnF2; }
            set { _treeControl.EditTextOnF2 = value; }
        }

        public SelectionModeEnum SelectionMode
        {
            get { return _treeControl.SelectionMode; }
            set { _treeControl.SelectionMode = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IItem[] SelectedItemList
        {
            get { return _treeControl.SelectedItemList; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPropertyGridControl PropertyGrid
        {
            get { return _treeControl.PropertyGrid; }
            set { _treeControl.PropertyGrid = value; }
        }

        public bool IsReadOnly
        {
            get { return _treeControl.IsReadOnly; }
            set { _treeControl.IsReadOnly = value; }
        }

        /// <summary>
        /// Each method calls the same-named member of the WPF tree. Nothing is checked or adjusted
        /// here.
        /// </summary>
        public void SelectItemByPath(string path) { _treeControl.SelectItemByPath(path); }
        public void AddRoot(IItem item) { _treeControl.AddRoot(item); }
        public void InsertRoot(int index, IItem item) { _treeControl.InsertRoot(index, item); }
        public void AddRootAfter(IItem root, IItem addAfter) { _treeControl.AddRootAfter(root, addAfter); }
        public void MoveUpItem(IItem item) { _treeControl.MoveUpItem(item); }
        public void MoveDownItem(IItem item) { _treeControl.MoveDownItem(item); }
        public void MoveItem(IItem item, bool moveUp) { _treeControl.MoveItem(item, moveUp); }
        public void MoveUpSelectedItem() { _treeControl.MoveUpSelectedItem(); }
        public void MoveDownSelectedItem() { _treeControl.MoveDownSelectedItem(); }
        /// <summary>
        /// BeginUpdate and EndUpdate pass straight through; pairing them is up to the caller.
        /// </summary>
        public void BeginUpdate() { _treeControl.BeginUpdate(); }
        public void EndUpdate() { _treeControl.EndUpdate(); }
        public void RemoveRoot(IItem item) { _treeControl.RemoveRoot(item); }
        public void ClearTree() { _treeControl.ClearTree(); }
        public void ReloadTree() { _treeControl.ReloadTree(); }
        public void ExpandAll() { _treeControl.ExpandAll(); }
        public void CollapseAll() { _treeControl.CollapseAll(); }
    }
}
