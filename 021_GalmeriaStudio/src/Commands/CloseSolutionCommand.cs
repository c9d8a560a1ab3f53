/*
 * Command that closes the studio workspace; it is enabled only while the workspace reports it is
 * opened, and Do closes the object returned by the inherited Target.
 */
using Galmeria.Studio.Core;
using static GalvaRio.Utils;
using System.Windows.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Attributes;

namespace Galmeria.Studio.Commands
{
		public class CloseSolutionCommand : SolutionCommand
		{
			public override bool Enabled
			{
				get
				{
					return 	Core.Studio.Instance.Workspace.IsOpened ;
				}
			}

			public override void Do()
			{
				Solution.Workspace solution = Target as Solution.Workspace;
				solution.Close();
			}
		}
}
