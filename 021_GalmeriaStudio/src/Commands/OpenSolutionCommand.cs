/*
 * Opens a workspace. The command is always enabled, and Do shows the shared open-file dialog
 * filtered to the workspace type. It passes the chosen path to the studio's workspace, or returns
 * at once unless the dialog result is OK.
 */
using System.Windows.Forms;

namespace Galmeria.Studio.Commands
{
	public class OpenSolutionCommand : SolutionCommand
	{
		
		public override bool Enabled
		{
			get
			{
				return true;
			}
		}

		
		public override void Do()
		{
			Solution.ItemType itemType;

			string path = null;

			DialogResult result = OpenFileCommand.ShowOpenFileDialog(new object[]{Solution.Workspace.WorkspaceType}, null, out itemType, out path);

			if (result != DialogResult.OK)
			{
				return;
			}

			Core.Studio.Instance.Workspace.Open(path);
		}
	}
}
