using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio
{
	/// <summary>
	/// Контекст отката
	/// </summary>
	public class UndoContext : IUndoContext
	{
		/// <summary>
		/// Undo stack holds inverse commands; a null entry marks the boundary of a committed group,
		/// and the bottom null is never removed.
		/// </summary>
		private Stack _StackUndo;
		private Stack _StackRedo;
		private int _StackMaxSize;

		/// <summary>
		/// The size only sets the initial capacity; nothing caps how many entries the stack holds.
		/// </summary>
		public UndoContext(int StackSize)
		{
			_StackMaxSize = StackSize;
			_StackUndo = new Stack(StackSize);
			_StackRedo = new Stack();

			Reset();
		}

        #region Методы отката
        /// <summary>
        /// Выполняет команду, при необходимсти сохраняет данные для отката
        /// </summary>
        /// <param name="command"></param>
        public bool Do(IUndoCommand command)
        {
            // A new command clears redo history, because redo steps no longer follow from the
            // current state.
            try
            {
                command.Do();
                _StackUndo.Push(command.UndoCommand);
                ResetRedoStack();
                return true;
            }
            catch (Exception ex)
            {
                // On failure every uncommitted step since the last marker is undone, including
                // earlier successful ones.
                ExceptionLogger.Log(ex);
                Rollback();
                return false;
            }
        }
        #endregion

        #region Операции с контекстом
        /// <summary>
        /// "Коммитит" изменения - фиксирует их в текущей позиции
        /// </summary>
        public void Commit()
        {
            // Pushes a marker only if the top is not one already, so repeated commits never create
            // empty groups.
            if (_StackUndo.Peek() != null)
                _StackUndo.Push(null);
        }

		/// <summary>
		/// Откатывает не зафиксированные изментения
		/// </summary>
		public virtual void Rollback()
		{
            //пока флаг не поднят - откатываем
			while (_StackUndo.Peek() != null )
			{
				// Popped inverses are run and discarded; they do not go to the redo stack.
				ICommand command = _StackUndo.Pop() as ICommand;
				command.Do();
			}
		}

		/// <summary>
		/// Сбрасывает историю
		/// </summary>
		public void Reset()
		{
			ResetUndoStack();
			ResetRedoStack();
		}

		/// <summary>
		/// Both stacks keep a null at the bottom, which stops the Peek loops and makes Count &gt; 1
		/// mean "has a group".
		/// </summary>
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
		#endregion

		#region Undo
		public bool CanUndo
		{
			// Count 1 is only the base marker, so there is nothing to undo.
			get { return _StackUndo.Count > 1; }
		}

		/// <summary>
		/// Выполняет откат действий
		/// </summary>
		public void Undo()
		{
			if (!CanUndo)
				return;

            //если последний объект в стеке - пустышка, то выхватим её
            bool committed = _StackUndo.Peek() == null;
            if (committed)
                _StackUndo.Pop();

            //пока флаг не поднят - откатываем
            while (_StackUndo.Peek() != null)
            {
                // Each undone step pushes its own inverse to redo, so the group can be replayed in
                // original order.
                IUndoCommand command = null;
                try
                {
                    command = _StackUndo.Pop() as IUndoCommand;
                    command.Do();
                    _StackRedo.Push(command.UndoCommand);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                    // Put the failed step back and replay the steps already undone in this group.
                    _StackUndo.Push(command);
                    while (_StackRedo.Peek() != null)
                    {
                        IUndoCommand redone = _StackRedo.Pop() as IUndoCommand;
                        redone.Do();
                        _StackUndo.Push(redone.UndoCommand);
                    }
                    if (committed)
                        _StackUndo.Push(null);
                    return;
                }
            }

			// Closes the redone group on the redo stack so the next Redo stops at this boundary.
			_StackRedo.Push(null);
		}
		#endregion

		#region Redo
		public bool CanRedo
		{
            get { return _StackRedo.Count > 1; }
        }

		/// <summary>
		/// Выполняет повторение откатанных действий
		/// </summary>
		public void Redo()
		{
			if (!CanRedo)
				return;

			//если последний объект в стеке - пустышка, то выхватим её
			if (_StackRedo.Peek() == null)
				_StackRedo.Pop();

			//пока флаг не поднят - выполняем то, что должны
			while (_StackRedo.Peek() != null)
			{
				try
				{
					IUndoCommand command = _StackRedo.Pop() as IUndoCommand;
					command.Do();
					_StackUndo.Push(command.UndoCommand);
				}
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                    Rollback();
                    return;
                }
			}

			// Closes the replayed group so a later Undo reverts exactly this group.
			_StackUndo.Push(null);
		}
		#endregion
	}
}
