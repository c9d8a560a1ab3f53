/*
 * Declares a document command that plugs into the DocumentCommand base by overriding its Do entry
 * point.
 */
using System;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.Commands
{
	/// <summary>
	/// Summary description for DeleteCommand.
	/// </summary>
	public class DeleteCommand : DocumentCommand
	{
		#region ICommand Members

		public override void Do()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
