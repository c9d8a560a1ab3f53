using System;

namespace Galmeria.Studio.Commands
{
	/// <summary>
	/// Summary description for PasteCommand.
	/// </summary>
	public class PasteCommand : DocumentCommand
	{
		#region ICommand Members

		/// <summary>
		/// Always throws, so any caller of Do must expect an exception.
		/// </summary>
		public override void Do()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
