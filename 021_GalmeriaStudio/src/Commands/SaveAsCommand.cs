/*
 * Saves the studio's active document, project or workspace under a file name the user picks in a
 * save dialog. Enabled limits the command to those three item kinds. Do asks for the path, passes
 * it to the matching SaveAs, and then runs a SaveCommand through the studio.
 */
using System.Windows.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using static GalvaRio.Utils;

namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Core;

    public class SaveAsCommand : StudioCommand
    {
        public override bool Enabled
        {
            get
            {
                return
                    Studio.Instance.ActiveItem != null &&
                    (Studio.Instance.ActiveItem is IDocument || Studio.Instance.ActiveItem is IProject ||
                     Studio.Instance.ActiveItem is Workspace);
            }
        }

        public override void Do()
        {
            var sfd = new SaveFileDialog();

            // The dialog is shown through the main form, and nothing happens unless it returns OK.
            if (Studio.Instance.MainForm.ShowDialog(sfd) == DialogResult.OK)
            {
                IItemObject io = Studio.Instance.ActiveItem;
                if (io is IDocument)
                {
                    var actDoc = io as IDocument;
                    actDoc.SaveAs(sfd.FileName);
                }
                else if (io is IProject)
                {
                    var actProj = io as IProject;
                    actProj.SaveAs(sfd.FileName);
                }
                else if (io is Workspace)
                {
                    var actWorkspace = io as Workspace;
                    actWorkspace.SaveAs(sfd.FileName);
                }

                // This runs for any OK result, even when the active item matched none of the three
                // branches above.
                Studio.Instance.ExecuteCommand(new SaveCommand());
            }
        }
    }
}
