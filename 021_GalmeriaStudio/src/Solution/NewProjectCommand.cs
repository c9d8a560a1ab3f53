using System;
using System.Windows.Forms;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI;

namespace Galmeria.Studio.Solution
{
	using Studio = Galmeria.Studio.Core.Studio;

	class NewProjectCommand: ICommand
	{
		#region ICommand Members

		public bool Supported
		{
			get
			{
				return true;
			}
		}

		public bool Enabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// If creating the project throws, an opened workspace is saved and closed so no
		/// half-made workspace stays open; the exception is rethrown to the caller.
		/// </summary>
		public void Do()
		{
			try
			{
				using (NewProjectForm form = new NewProjectForm())
				{
					Studio.Instance.MainForm.ShowDialog(form);
				}
			}
			catch (Exception)
			{
				if (Studio.Instance.Workspace.IsOpened)
					Studio.Instance.Workspace.Close();
				throw;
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

		#endregion
	}
}
