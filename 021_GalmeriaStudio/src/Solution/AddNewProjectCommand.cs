/*
 * Offers the form for adding a new project only while a workspace is the active item, is opened
 * and holds no projects yet. Enabled repeats the same test, and Do shows the form modally over the
 * main window and disposes it when it closes.
 */
using System;
using System.Windows.Forms;
using Galmeria.Kit;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Solution;
using GalvaRio;
using Galmeria.Utils;

namespace Galmeria.Studio.Solution
{
	using Studio = Galmeria.Studio.Core.Studio;

	class AddNewProjectCommand: ICommand
	{
		#region ICommand Members

		public bool Supported
		{
			get
			{
				return (Studio.Instance.ActiveItem as Workspace != null &&
						Studio.Instance.Workspace.IsOpened &&
						Studio.Instance.Workspace.Projects.Count == 0);
			}
		}

		public bool Enabled
		{
			get
			{
				return Supported;
			}
		}

		public object Target
		{
			get 
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public void Do()
		{
			using (AddNewProjectForm form = new AddNewProjectForm())
			{
				Studio.Instance.MainForm.ShowDialog(form);
			}
		}
		#endregion
	}
}
