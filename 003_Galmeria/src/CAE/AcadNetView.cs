/*
 * Shows a net of drawing objects as a tree in a docked TreeView. SetRoots stores the root list and
 * calls FillTree, which clears the tree and rebuilds it completely. Each root gets a node, and the
 * recursive BuildTree walks the net below the root's first child, adding nested objects,
 * connectors and edges, and recursing into edge targets. CreateTreeNode makes every label and tags
 * each tree node with its net object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE
  {
  /// <summary>
  /// реализация отображения сети в виде дерева в Studio
  /// </summary>
  [ViewAttribute ("Schema View")]
  public class AcadNetView : UserControl
    {
    #region Fileds

    /// <summary>
    /// Docked to fill the control and rebuilt from scratch on every FillTree.
    /// </summary>
    private TreeView _Tree;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Set only by SetRoots; FillTree enumerates it, so SetRoots must run before FillTree is
    /// reached any other way.
    /// </summary>
    List<AcadObject> _roots;
    /// <summary>
    /// Cleared at the start of each FillTree; once EndUpdate has run, each node in it is scrolled
    /// into view.
    /// </summary>
    List<TreeNode> _dictating = new List<TreeNode>();

    #endregion

    #region Constructors

    public AcadNetView()
      {
      this.InitializeComponent();
      }

    #endregion

    #region Methods
    protected override void Dispose(bool disposing)
      {
      if (disposing)
        {
        if (this.components != null)
          {
          this.components.Dispose();
          }
        }
      base.Dispose(disposing);
      }
    #endregion

    #region Component Designer generated code

    private void InitializeComponent()
      {
      _Tree = new TreeView();
      this.SuspendLayout();
      // 
      // _Tree
      // 
      this._Tree.Dock = DockStyle.Fill;
      this._Tree.ImageIndex = -1;
      this._Tree.Location = new System.Drawing.Point(0, 0);
      this._Tree.Name = "_Tree";
      this._Tree.SelectedImageIndex = -1;
      this._Tree.Size = new System.Drawing.Size(432, 352);
      this._Tree.TabIndex = 0;
      // 
      // SchemaView
      // 
      this.Controls.Add(_Tree);
      this.Name = "SchemaView";
      this.Size = new System.Drawing.Size(432, 352);
      this.ResumeLayout(false);
      }

    #endregion

    #region INetView Members
    /// <summary>
    /// Returns this control itself, so the host places the view directly.
    /// </summary>
    public Control Control
      {
      get
        {
        return this;
        }
      }

    /// <summary>
    /// BeginUpdate and EndUpdate wrap the rebuild so the tree redraws once; EnsureVisible runs only
    /// after all nodes exist and are expanded.
    /// </summary>
    internal void FillTree()
      {     
      _dictating.Clear();
      _Tree.BeginUpdate();
      _Tree.Nodes.Clear();
      foreach (AcadObject root in _roots)
        {
        TreeNode viewRoot = CreateTreeNode(root);
        viewRoot.ForeColor = System.Drawing.Color.Indigo;
        viewRoot.Text += " (" + root.GetType().Name + ")";
        // Only the first entry of root.Nodes is walked; a root with no nodes stays a single leaf.
        if (root.Nodes.Count > 0)
          {
          Node nextnextnode = root.Nodes[0] as Galmeria.Common.Nets.Node;
          BuildTree(viewRoot, nextnextnode);
          }
        _Tree.Nodes.Add(viewRoot);
        }
      _Tree.ExpandAll();
      _Tree.EndUpdate();
     
      foreach (TreeNode iter in _dictating)
        {
        iter.EnsureVisible();
        }
      }
    private void BuildTree(TreeNode parent, Node node)
      {

      TreeNode nextnode = CreateTreeNode(node);
      parent.Nodes.Add(nextnode);
      if (node is IJointObject)
        {
        IJointObject joint = node as IJointObject;

        nextnode.Text += " (Узел)";
        AcadObject[] cont = joint.getNestedObjects();
        foreach (AcadObject acn in cont)
          {
          TreeNode newtn = CreateTreeNode(acn);
          newtn.ForeColor = System.Drawing.Color.Green;
          nextnode.Nodes.Add(newtn);
          }
        }
      const string EdgeText = "Ребро";
      foreach (Edge ed in node.Edges)
        {
        TreeNode edge = new TreeNode();
        // The "N" format adds group separators and two decimals in the current culture, so 1234.5
        // becomes "1,234.50" under en-US.
        edge.Text = EdgeText + " (" + ed.Length.ToString("N") + ")";
        edge.Tag = ed;
        edge.ForeColor = System.Drawing.Color.Blue;
        TreeNode cNode;
        TreeNode next;
        // For a trace connector whose source prevStep has the same connector, parent is already
        // that connector's node, passed in as next on the previous step. The edge and its target
        // are appended there, so a run along one trace forms a flat list instead of nesting
        // deeper.
        if (ed.Connector is ITraceObject)
          {
          ITraceObject conn = ed.Connector as ITraceObject;
          if (ed.Source.prevStep != null && ed.Source.prevStep.Connector == conn)
            {
            next = cNode = parent;
            }
          else
            {
            cNode = CreateTreeNode(conn as AcadObject);
            cNode.Tag = conn;
            cNode.ForeColor = System.Drawing.Color.BlueViolet;
            nextnode.Nodes.Add(cNode);
            next = cNode;
            }
          }
        else
          {
          // Any other connector gets its own node under the current node, and the target subtree
          // hangs under the edge node; a null connector shows the jumper label in dark orange.
          cNode = CreateTreeNode(ed.Connector as AcadObject);
          cNode.Tag = ed.Connector;
          cNode.ForeColor = System.Drawing.Color.Blue;
          if (ed.Connector == null)
            {
            cNode.ForeColor = System.Drawing.Color.DarkOrange;
            }
          nextnode.Nodes.Add(cNode);
          next = edge;
          }
        cNode.Nodes.Add(edge);
        // A cyclic edge is not followed: only an orange leaf naming the target and its handle low
        // part is added, which ends the recursion on that branch.
        if (ed.IsCyclic)
          {
          TreeNode cref = CreateTreeNode(ed.Target as AcadObject);
          cref.Text += " (" + (ed.Target as AcadObject).AcId.handle.low + ")";
          cref.ForeColor = System.Drawing.Color.Orange;
          cNode.Nodes.Add(cref);
          }
        else
          {
          BuildTree(next, ed.Target);
          }
        }
      }
    /// <summary>
    /// The label is the UgoTypes type name plus the quoted Label for devices, so a device labelled
    /// K1 gives the type name followed by 'K1'. A null node gets the jumper label, and Tag holds
    /// the node even when it is null.
    /// </summary>
    private TreeNode CreateTreeNode(Node node)
      {
      // строку с обозначение узла
      System.Text.StringBuilder convString = new System.Text.StringBuilder();
      if (node != null)
        {
        convString.Append(UgoTypes.GetTypeName(node.GetType()));
        if (node is AcadDevice)
          {
          convString.Append(" '");
          convString.Append((node as AcadDevice).Label);
          convString.Append("'");
          }
        }
      else
        {
        convString.Append("Перемычка дальней связи");
        }
      return new TreeNode() { Text = convString.ToString(), Tag = node };
      }
    public void SetRoots(List<AcadObject> roots)
      {
      _roots = roots;
      this.FillTree();
      }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Rebuilds the whole tree from the stored roots instead of updating only the changed nodes.
    /// </summary>
    void _NetDocument_NetChanged(object sender, EventArgs e)
      {
      this.FillTree();
      }
    #endregion
    }
  }
