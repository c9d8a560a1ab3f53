/*
 * Redo as a studio command: enabled only when the undo manager's current context exists and can
 * redo, with errors in that check logged and read as disabled; Do redoes that context.
 */
using System;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Commands
{
	public class RedoCommand : StudioCommand
	{
		public override bool Enabled
		{
			get 
			{
				try
				{
					if(Core.Studio.Instance.UndoManager.CurrentContext == null)
						return false;
					return Core.Studio.Instance.UndoManager.CurrentContext.CanRedo;
				}
				catch(Exception exc)
				{
					ExceptionLogger.Log(exc);
					return false;
				}
			}
		}

    public override void Do()
		{
			Core.Studio.Instance.UndoManager.CurrentContext.Redo();
		}
	}
}
