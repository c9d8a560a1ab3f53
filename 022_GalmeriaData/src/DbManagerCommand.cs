/*
 * A menu command that is always supported and enabled and ignores any target. When run, it opens
 * the database manager through DbModule's shared instance.
 */
using Galmeria.Studio.Core;

namespace Galmeria.Data
{
	/// <summary>
	/// menuCommandDataBaseManager.
	/// </summary>
	public class DbManagerCommand : ICommand
	{
		#region ICommand

		bool ICommand.Supported
		{
			get { return true; }
		}

		bool ICommand.Enabled
		{
			get { return true; }
		}

		object ICommand.Target
		{
			get { return null; }
			set { }
		}

		void ICommand.Do()
		{
			DbModule.DataBaseManagerSrv.ShowDataBaseManager();
		}

		#endregion
	}
}
