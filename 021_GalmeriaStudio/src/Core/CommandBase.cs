/*
 * Minimal command base that stores whatever target the caller sets, reports itself supported but
 * disabled, and shows a message box when run unless a subclass overrides Do.
 */
namespace Galmeria.Studio.Core
{
    public abstract class CommandBase : ICommand
    {
        #region Private Members
        private object _Target;
        #endregion


        #region ICommand Members

        public bool Supported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Disabled by default, so a subclass must override Enabled for the command to report
        /// itself enabled.
        /// </summary>
        public virtual bool Enabled
        {
            get { return false; }
        }

        public virtual object Target
        {
            get
            {
                return _Target;
            }
            set
            {
                _Target = value;
            }
        }

        public virtual void Do()
        {
            GalvaRio.Utils.MessageBox.Show("Not Implemented!");
        }

        public void Delete()
        {
        }
        #endregion

    }
}
