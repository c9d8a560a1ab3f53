using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Core;

    /// <summary>
    /// Saves the active item (document, project or workspace) to its file.
    /// </summary>
    public class SaveCommand : StudioCommand
    {
        public override bool Enabled
        {
            get
            {
                var item = Studio.Instance.ActiveItem as IPersistent;
                return item != null && item.IsOpened && !string.IsNullOrEmpty(item.Path);
            }
        }

        public override void Do()
        {
            ((IPersistent)Studio.Instance.ActiveItem).Save();
        }
    }
}
