/*
 * Event data that carries a reason string, stored as passed, null included, when constructed and
 * readable only through Reason.
 */
using System;

namespace Galmeria.Studio.UnitTest
{
    public class UnitTestIgnoredEventArgs : EventArgs
    {
        private string _reason;

        public string Reason
        {
            get { return _reason; }
        }

        public UnitTestIgnoredEventArgs(string reason)
        {
            _reason = reason;
        }
    }
}
