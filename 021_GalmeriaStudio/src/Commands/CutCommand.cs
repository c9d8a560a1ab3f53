/*
 * Declares the cut command as a command that works on documents.
 */
using System;

namespace Galmeria.Studio.Commands
{
	public class CutCommand : DocumentCommand
	{
		public override void Do()
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
