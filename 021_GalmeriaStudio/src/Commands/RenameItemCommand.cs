/*
 * Command that starts renaming the current item in the Solution Explorer bar; it is offered only
 * when the base check passes and a project is active.
 */
using Galmeria.Studio.Core;
using static GalvaRio.Utils;
using System.Windows.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Commands
{
    public class RenameItemCommand : StudioCommand
    {
        #region StudioCommand Members

        public override bool Supported
        {
            get
            {
                return base.Supported && StudioInstance.ActiveProject != null;
            }
        }

        /// <summary>
        /// Looks up the bar registered under the name "Solution Explorer" and asks the
        /// WorkspaceExplorer hosted in it to rename its current item.
        /// </summary>
        public override void Do()
        {
            (StudioInstance.MainForm.Bars["Solution Explorer"].Control as WorkspaceExplorer).RenameCurrent();
        }
        #endregion
    }
}
