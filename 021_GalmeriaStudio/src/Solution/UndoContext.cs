/*
 * Keeps undo and redo as two stacks of commands grouped by null markers. Each stack always has a
 * null at the bottom, and a null above a run of commands closes that run as one group. Do runs a
 * command, stores its inverse and clears redo; Commit closes the current group. Undo and Redo move
 * one whole group between the stacks, running each entry and storing its inverse on the other
 * side, and Rollback reverts the group still open.
 */
using System;
using System.Collections;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Solution
{
	public class UndoContext : IUndoContext
	{
		public UndoContext(int StackSize)
		{
			_StackMaxSize = StackSize; 
			_StackUndo = new Stack(StackSize);
			_StackRedo = new Stack();
			Reset();
		}

		public bool Do(IUndoCommand command)
		{
			try 
			{
				command.Do();
				_StackUndo.Push(command.UndoCommand);
				// A new action makes earlier redo groups unreachable, so redo is cleared back to
				// its bottom marker.
				ResetRedoStack();
				return true;
			}
			catch(Exception exc )
			{
				ExceptionLogger.Log(exc);
				// The failed command left nothing on the stack; Rollback reverts the earlier steps
				// of the still-open group.
				Rollback();
				return false;
			}
		}
		public void Commit()
		{
			object r = _StackUndo.Peek();
			if(r != null) 
				_StackUndo.Push(null);
		}

		public virtual void Rollback()
		{
			while(_StackUndo.Peek() != null)
			{
				ICommand cmd = _StackUndo.Pop() as ICommand;
				cmd.Do();
			}
		}	

		public void Reset()
		{
			ResetUndoStack();
			ResetRedoStack();
		}

		private void ResetUndoStack()
		{
			_StackUndo.Clear();
			_StackUndo.Push(null);
		}

		private void ResetRedoStack()
		{
			_StackRedo.Clear();
			_StackRedo.Push(null);
		}

		public bool CanUndo
		{
			get
			{
				return _StackUndo.Count > 1;
			}
		}

		public void Undo()
		{
			if(!CanUndo)
				return;

			
			// Example: with undo [null, a, b, null], the top marker is popped and b then a run.
			// Their inverses go to redo as [null, b', a', null], leaving [null] for undo; Redo
			// later runs a' then b'.
			bool committed = _StackUndo.Peek() == null;
			if(committed)
				_StackUndo.Pop();

			while(_StackUndo.Peek() != null)
			{
				IUndoCommand cmd = null;
				try
				{
					cmd = _StackUndo.Pop() as IUndoCommand;
					cmd.Do();
					_StackRedo.Push(cmd.UndoCommand);
				}
				catch(Exception exc )
				{
					ExceptionLogger.Log(exc);
					// Puts the failed step back and replays the steps already undone in this group.
					_StackUndo.Push(cmd);
					while(_StackRedo.Peek() != null)
					{
						IUndoCommand redone = _StackRedo.Pop() as IUndoCommand;
						redone.Do();
						_StackUndo.Push(redone.UndoCommand);
					}
					if(committed)
						_StackUndo.Push(null);
					return;
				}
			}
			_StackRedo.Push(null);
		}
		
		public bool CanRedo
		{
			get
			{
				return _StackRedo.Count > 1;
			}
		}

		public void Redo()
		{
			if(!CanRedo)
				return;

			if(_StackRedo.Peek() == null)
				_StackRedo.Pop();

			while(_StackRedo.Peek() != null)
			{
				try
				{
					IUndoCommand cmd = _StackRedo.Pop() as IUndoCommand;
					cmd.Do();
					_StackUndo.Push(cmd.UndoCommand);
				}
				catch(Exception exc )
				{
					ExceptionLogger.Log(exc);
					Rollback();
					return;
				}
			}
			_StackUndo.Push(null);
		}

		private Stack _StackUndo;
		private Stack _StackRedo;
		private int   _StackMaxSize;
	}
}
