/*
 * Sets the mouse override cursor and returns itself as the disposable that restores it. Earlier
 * overrides are kept on a stack, so nested using blocks unwind in order. In silent mode both
 * setting and disposing do nothing.
 */
using System.Windows.Input;
using System.Collections.Generic;
using Galmeria.Utils;

namespace Galmeria.Wpf.Services
{
    [CwSingletone(Iface = typeof(IBvCursor))]
    class BvCursorsService : IBvCursor, System.IDisposable
    {
        #region IBvCursor Members

        public System.IDisposable SetCursor(BvCursors cursor)
        {
            if (CwPlatform.Silent) return this;

            _cursorStack.Push(Mouse.OverrideCursor);
            Mouse.OverrideCursor = GetCursor(cursor);
            return this;
        }

        Cursor GetCursor(BvCursors cursor)
        {
            switch (cursor)
            {
                case BvCursors.Wait:
                    return Cursors.Wait;

            }
            // Only Wait is mapped; any other value gives null, which removes the override.
            return null;
        }

        #endregion

        /// <summary>
        /// This stack is shared by every caller of the singleton, so disposals must come in reverse
        /// order of the SetCursor calls.
        /// </summary>
        private Stack<Cursor> _cursorStack = new Stack<Cursor>();

        private void ResetCursor()
        {
            if (_cursorStack.Count == 0)
            {
                Mouse.OverrideCursor = null;
                return;
            }
            Mouse.OverrideCursor = _cursorStack.Pop();
        }

        public void Dispose()
        {
            if (!CwPlatform.Silent)
                ResetCursor();
        }
    }
}
