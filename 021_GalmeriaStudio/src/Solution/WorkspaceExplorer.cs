/*
 * Shows the open workspace as a tree and ties it to the studio. Picking a node makes it the
 * studio's active item; a right click also opens the bar's context menu, a double click on a
 * document opens its view, and F5 updates the active document's view. The constructor subscribes
 * to the studio's workspace events. Opening a workspace adds it as the root and restores its
 * categorized setting, and closing clears the tree and the active item. A toolbar toggles
 * categorized display, which turns the up and down buttons off, and all three buttons stay
 * disabled while no workspace is open.
 */
using System;
using System.Windows.Forms;
using Galmeria.Studio.Commands;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Core;
using Galmeria.Studio.Core.Events;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UI;
using Studio.Kit.FormsToWpf;

namespace Galmeria.Studio.Solution
{
  class WorkspaceExplorer:TreeControl
  {
    ToolStripButton catButton;
    ToolStripButton upButton;
    ToolStripButton downButton;

    public WorkspaceExplorer()
    {
      ToolStrip sortBar = new ToolStrip();

      this.ToolBar.TopToolStripPanel.Controls.Add(sortBar);
      // ToolStrip's default item for text is a ToolStripButton, so the as-cast holds.
      catButton = sortBar.Items.Add("") as ToolStripButton;
      CreateButton.Categorize(catButton);
      catButton.Click += new System.EventHandler(this.catButton_Click);
      sortBar.Items.Add(new ToolStripSeparator());

      upButton = sortBar.Items.Add(string.Empty) as ToolStripButton;
      CreateButton.Up(upButton);
      upButton.Click += new System.EventHandler(this.upButton_Click);

      downButton = sortBar.Items.Add("") as ToolStripButton;
      CreateButton.Down(downButton);
      downButton.Click += new System.EventHandler(this.downButton_Click);


      // WorkspaceEvents_WorkspaceOpened enables the categorize button, so the click handlers that
      // use solution only run while it is set.
      catButton.Enabled =false;
      upButton.Enabled =false;
      downButton.Enabled = false;

      SelectedItemChanged += new System.EventHandler(onSelectedItemChanged);
      TreeKeyDown += new EventHandler<KeyEventArgs>(TreeView_KeyUp);
      TreeMouseUp+= new MouseEventHandler(TreeView_MouseUp);
      DblClick += new System.EventHandler(TreeView_DoubleClick);

      AttachStudioHandlers();

      GotFocus += new  System.EventHandler( WorkspaceExplorer_GotFocus );
      this.ParentChanged += new System.EventHandler(WorkspaceExplorer_ParentChanged);

      // Kept in a field so WorkspaceExplorer_ParentChanged removes from the old parent the same
      // handler it added.
      parentGotFocus = new System.EventHandler(Parent_GotFocus);

      // Hides documents whose IsVisible is false; projects and other items always show.
      VisibilityFilter = (item) => 
      {
        IDocument document = item as IDocument;
        return document == null || document.IsVisible;
      };

      SortTable = DocumentsSorting();
    }

    private SortTableItem DocumentsSorting()
    {
      // A sorted root with four fixed category names, in this order.
      SortTableItem sortTable = new SortTableItem() { IsSorted = true };

      sortTable.Children.Add(new SortTableItem() { Text = "Чертежи" });
      sortTable.Children.Add(new SortTableItem() { Text = "Таблицы" });
      sortTable.Children.Add(new SortTableItem() { Text = "Документация" });
      sortTable.Children.Add(new SortTableItem() { Text = "Результаты расчетов" });

      return sortTable;
    }
    
    private System.EventHandler parentGotFocus = null;
    System.Windows.Forms.Control parent = null;

    /// <summary>
    /// Moves focus forwarding from the old parent to the new one; without the unsubscribe, a former
    /// parent would still pull focus into this control.
    /// </summary>
    private void WorkspaceExplorer_ParentChanged(object sender, System.EventArgs e)
    {
      if (parent != null)
      {
        parent.GotFocus -= parentGotFocus;
      }
      
      if (Parent != null)
      {
        Parent.GotFocus += parentGotFocus;
      }
      parent = Parent;
    }
    
    private void Parent_GotFocus(object sender, System.EventArgs e)
    {
      Focus();
    }

    private void WorkspaceExplorer_GotFocus(object sender, EventArgs e)
    {
      Focus();
    }

    private void catButton_Click(object sender, System.EventArgs e)
    {
      // Unchecking only clears the button, while checking also clears _sortChecked; either way the
      // workspace is marked dirty and the tree rebuilt.
      if( catButton.Checked )
      {
        catButton.Checked = false;
      }
      else
      {
        catButton.Checked = true;
        _sortChecked = false;
      }

      solution.SetDirty();
      solution.IsChecked = true;
      UpdateTree();
    }

    private void sortButton_Click(object sender, System.EventArgs e)
    {
      if( catButton.Checked )
        return;

      solution.SetDirty();
      solution.IsChecked = true;
      UpdateTree();
    }

    private void UpdateTree()
    {
      // Resets sorting, pushes the categorized state to every project, enables up and down only
      // for uncategorized display and expands all; ShowCategorized is written only when it
      // differs.
      Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;

      bool catVisible = catButton.Checked;
      SetCategorized(catVisible);

      upButton.Enabled =
        downButton.Enabled = !catButton.Checked;

      if (solution.ShowCategorized != catButton.Checked)
        solution.ShowCategorized = catButton.Checked;
      ExpandAll();
    }

    private void SetCategorized(bool categorized)
    {
      foreach (IProject project in solution.Projects)
      {
        project.IsCategorized = categorized;
      }
    }
    
    private void upButton_Click(object sender, EventArgs e)
    {
      MoveUpSelectedItem();
    }

    private void downButton_Click(object sender, EventArgs e)
    {
      MoveDownSelectedItem();
    }

		private void AttachStudioHandlers()
		{
      Galmeria.Studio.Core.Studio.Instance.Events.WorkspaceEvents.Opened += new Galmeria.Studio.Core.Events.WorkspaceHandler
        (WorkspaceEvents_WorkspaceOpened);
      Galmeria.Studio.Core.Studio.Instance.Events.WorkspaceEvents.Closed += new Galmeria.Studio.Core.Events.WorkspaceHandler
        (WorkspaceEvents_WorkspaceClosed);
      Galmeria.Studio.Core.Studio.Instance.Events.WorkspaceEvents.ProjectAdded += new ProjectHandler
        (WorkspaceEvents_ProjectAdded);
		}

    private void WorkspaceEvents_ProjectAdded(IProject project)
    {
      // A newly added project is selected and its node expanded.
      SelectedItem = project;
      ExpandSelected();
    }
    
    private void onSelectedItemChanged(object sender, System.EventArgs e)
    {
      ((IStudio)Galmeria.Studio.Core.Studio.Instance).ActiveItem =
        SelectedItem as IItemObject;
    }

    private void TreeView_MouseUp(object sender, MouseEventArgs e)
    {
      // The right-clicked selection becomes active before the menu opens, so the menu opens for
      // that item.
      if (e.Button == MouseButtons.Right && SelectedItem != null)
      {
        ((IStudio)Galmeria.Studio.Core.Studio.Instance).ActiveItem =
          SelectedItem as IItemObject;
        Galmeria.Studio.Core.Studio.Instance.Bars["Solution Explorer"].ShowContextMenu();
      }
    }

    void TreeView_DoubleClick(object sender, System.EventArgs e)
    {
      // Re-syncs the active item before checking the kind of item; only documents open a view.
      onSelectedItemChanged(this, EventArgs.Empty);

      IItem item = SelectedItem;
      Core.Studio.Instance.ActiveItem = item as IItemObject;

      if (item is IDocument)
      {
        OpenViewCommand cmd = new OpenViewCommand();
        Core.Studio.Instance.ExecuteCommand(cmd);
      }
    }

    void TreeView_KeyUp(object sender, KeyEventArgs e)
    {
      if( e.KeyCode == Keys.F5 &&
          Core.Studio.Instance.ActiveDocument != null )
      {
        Core.Studio.Instance.ExecuteCommand( new UpdateViewCommand() );
      }
    }
    
    private void WorkspaceEvents_WorkspaceOpened(IWorkspace workspace)
    {
      catButton.Enabled =true;
      // Checked is set true and then replaced by the workspace's own ShowCategorized; up and down
      // stay off until UpdateTree enables them for uncategorized display.
      catButton.Checked =true;
      upButton.Enabled =false;
      downButton.Enabled =false;

      // solution is set here and cleared on close; the button handlers rely on it.
      solution = Core.Studio.Instance.Workspace;
      this.AddRoot(solution);
      catButton.Checked = solution.ShowCategorized;
      _sortChecked = solution.ShowAlphabetical;

      UpdateTree();
    }

    private void WorkspaceEvents_WorkspaceClosed(IWorkspace workspace)
    {
      ClearTree();
      // Goes through the studio's setter, which also clears Selection and, when the bar's control
      // is this explorer, its selection.
      Core.Studio.Instance.ActiveItem = null;
      
      solution = null;

      catButton.Enabled = false;
      upButton.Enabled = false;
      downButton.Enabled = false;

      catButton.Checked = false;
      upButton.Checked = false;
      downButton.Checked = false;
    }

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "WorkspaceExplorer";
			this.ResumeLayout(false);
		}

    internal void RenameCurrent()
    {
    }
  
    private bool _sortChecked;
    IWorkspace solution;
  }
}
