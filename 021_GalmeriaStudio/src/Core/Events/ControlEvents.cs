/*
 * Holds the Click event shared by bar controls; RaiseClick passes the given sender and arguments
 * to every subscriber and does nothing when none are attached.
 */
using System;
using static GalvaRio.Utils;

namespace Galmeria.Studio.Core.Events
{
    class ControlEvents : IControlEvents
    {
        #region Events


        public event EventHandler Click;
        public void RaiseClick(object sender, EventArgs eventArgs)
        {
            if (Click != null)
            {
                Click(sender, eventArgs);
            }
        }
        #endregion
    }
}
