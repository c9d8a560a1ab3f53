/*
 * Shows the workspace's items in a checkbox tree that hides anything without unsaved changes, and
 * starts with every descendant checked. When Yes is pressed, each checked persistent item is
 * saved, and then the workspace root if it is checked. IsSaved reports afterwards whether any
 * top-level child is still dirty.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF;

namespace Galmeria.Studio.Solution
{
    public partial class WorkspaceSaveForm : Form
    {
        //
        //	Constructors
        //

        public WorkspaceSaveForm()
        {
            InitializeComponent();

            _items.VisibilityFilter = IsDirty;
            _items.AddRoot(WorkspaceExtension.Workspace);
            _items.ExpandAll();
            // This checks every checkable descendant, including clean ones the filter hides, but
            // not the root itself.
            SetChecked(WorkspaceExtension.Workspace.Children);

            _buttons.ButtonCancel.Enabled = false;
            _items.CheckBoxes = true;
        }

        //
        //	Public Properties
        //

        public bool IsSaved
        {
            // This is true when no child is dirty, and also when the workspace has no children.
            get { return WorkspaceExtension.Workspace.Children.All(child => !IsDirty(child)); }
        }

        //
        //	Impl
        //

        private void SetChecked(IItemCollection<IItem> nodes)
        {
            foreach (var node in nodes)
            {
                var checkable = node as ICheckable;
                if (checkable != null)
                    checkable.IsChecked = true;

                var composite = node as IItemComposite;
                if (composite != null)
                    SetChecked(composite.Children);
            }
        }

        /// <summary>
        /// An item counts as dirty if it is dirty itself or any descendant is, so a non-persistent
        /// folder holding one dirty file stays visible.
        /// </summary>
        private bool IsDirty(IItem item)
        {
            var persistent = item as IPersistent;
            if (persistent != null && persistent.IsDirty)
                return true;

            var composite = item as IItemComposite;
            if (composite != null)
                return composite.Children.Any(IsDirty);

            return false;
        }

        private void SaveItems(IItemCollection<IItem> nodes)
        {
            foreach (var node in nodes)
            {
                var checkable = node as ICheckable;
                // Recursion below does not depend on this check, so checked children of an
                // unchecked composite are still saved.
                if (checkable != null && checkable.IsChecked)
                {
                    var persistent = node as IPersistent;
                    if (persistent != null)
                        persistent.Save();
                }

                var composite = node as IItemComposite;
                if (composite != null)
                    SaveItems(composite.Children);
            }
        }

        //
        //	Events
        //

        private void _buttons_Yes(object sender, CancelEventArgs e)
        {
            SaveItems(WorkspaceExtension.Workspace.Children);
            // The root is handled separately because SaveItems only walks its children.
            if (WorkspaceExtension.Workspace.IsChecked)
                WorkspaceExtension.Workspace.Save();
        }
    }
}
