/*
 * Runs the unit tests through GalvaRio.Utils.UnitTest.Run with false as its argument each time Do
 * is called. The command is always supported and enabled, and it has no target.
 */
using Galmeria.Studio.Core;
using CAR = Galmeria.AutoTest;

namespace Galmeria.AutoTest
{
    public class UnitTestCommand : ICommand
    {
        #region ICommand Members

        public bool Supported
        {
            get { return true; }
        }

        public bool Enabled {
            get { return true; }
        }

        public object Target {
            get { return null; }
            // The assigned value is discarded, so Target keeps returning null.
            set {  }
        }

        public void Do() {

            GalvaRio.Utils.UnitTest.Run(false);

        }

        #endregion
    }
}
