using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    public partial class WorkspaceExtension
    {
        /// <summary>
        /// A value changed in the property bar: the active item (document, project or workspace) must be saved again.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object sender, PropertyGridValueChangedEventArgs e)
        {
            var persistent = Core.Studio.Instance.ActiveItem as IPersistent;
            if (persistent != null)
                persistent.IsDirty = true;
        }
    }
}
