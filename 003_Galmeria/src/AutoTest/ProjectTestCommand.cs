/*
 * Runs the auto-test on every project of the open workspace, with silent mode and visual diff on.
 * The finally block turns both flags off again, even when the workspace is closed or a test
 * throws.
 */
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.AutoTest
{
	public class ProjectTestCommand : ICommand
	{
		public void Do()
		{
			try
			{
				CAE.CaeAddin.Studio.Silent = true;
				CAE.AutoTest.Test.VisualDiff = true;
				if (!((IPersistent)CAE.CaeAddin.Studio.Workspace).IsOpened)
				{
					return;
				}
				foreach (IProject project in CAE.CaeAddin.Studio.Workspace.Projects)
				{
					CAE.AutoTest.Test.TestProject(project);
				}
			}
			finally
			{
				CAE.AutoTest.Test.VisualDiff = false;
				CAE.CaeAddin.Studio.Silent = false;
			}
		}

		public bool Supported
		{
			get { return true; }
		}

		public bool Enabled
		{
			get { return true; }
		}

		public object Target
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
	}
}
