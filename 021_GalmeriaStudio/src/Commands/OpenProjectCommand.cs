/*
 * Opens a project file: the open-file dialog is filtered by the studio's project types, and on OK
 * the chosen file is added to the workspace. Cancelling the dialog does nothing.
 */
using System.Windows.Forms;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.Commands
{
	public class OpenProjectCommand : StudioCommand
	{
		public override bool Enabled
		{
			get { return true; }
		}

		public override void Do()
		{
			ItemType PrjType = null;
			string filename = null;

			if ( OpenFileCommand.ShowOpenFileDialog ( Core.Studio.Instance.PrjTypes, null, out PrjType, out filename ) != DialogResult.OK )
				return;

			Core.Studio.Instance.Workspace.AddFromFile ( filename );
		}
	}
}
