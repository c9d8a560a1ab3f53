/*
 * Static access point used during start-up. The two events are raised with a null sender and
 * EventArgs.Empty, and do nothing with no subscribers. Studio and Measurement forward to
 * Core.Studio.
 */
using System;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Core
{
    public class Startup
    {
        public static event EventHandler StartUpEnded;
        public static void OnStartUpEnded()
        {
            if (StartUpEnded != null)
                StartUpEnded(null, EventArgs.Empty);
        }

        public static IStudio Studio
        {
            get { return Galmeria.Studio.Core.Studio.Instance; }
        }

        public static event EventHandler StartEnded;
        public static void InvokeStartEnded()
        {
            if (StartEnded != null)
                StartEnded(null, EventArgs.Empty);
        }

        public static IPerfomanceMeasurement Measurement
        {
            get { return Galmeria.Studio.Core.Studio.Measurement; }
        }

        /// <summary>
        /// True until some caller sets it otherwise.
        /// </summary>
        private static bool _HideWhenClose = true;
        public static bool HideWhenClose
        {
            get { return _HideWhenClose; }
            set { _HideWhenClose = value; }
        }
    }
}
