/*
 * Overrides the mouse cursor and returns itself as a token whose Dispose restores the previous
 * override. Previous overrides are kept on a stack, so nested calls unwind in order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Galmeria.Utils;
namespace Galmeria.Wpf.Services
{
	[CwSingletone(Iface = typeof (IBvCursor))]
	class BvCursorsService : IBvCursor, IDisposable
	{
		public IDisposable SetCursor(BvCursors cursor)
		{
			_cursorStack.Push(Mouse.OverrideCursor);
			Mouse.OverrideCursor = GetCursor(cursor);
			return this;
		}

		Cursor GetCursor(BvCursors cursor)
		{
			// Only Wait maps to a cursor; any other value yields null, which clears the override.
			switch (cursor)
			{
				case BvCursors.Wait:
					return Cursors.Wait;
			}
			return null;
		}

		void ResetCursor()
		{
			if (_cursorStack.Count == 0)
			{
				Mouse.OverrideCursor = null;
			}
			else
			{
				Mouse.OverrideCursor = _cursorStack.Pop();
			}
		}

		Stack<Cursor> _cursorStack = new Stack<Cursor>();


		public void Dispose()
		{
			ResetCursor();
		}
	}
}
