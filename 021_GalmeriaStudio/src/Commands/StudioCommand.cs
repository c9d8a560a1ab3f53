/*
 * Base command bound to the single Studio instance: supported and enabled by default, with Target
 * fixed to Studio.Instance. Subclasses override Enabled and Do. The default Do shows a message
 * box.
 */
using static GalvaRio.Utils;

namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Core;

    public abstract class StudioCommand : ICommand
    {
        public virtual bool Supported
        {
            get { return true; }
        }

        public virtual bool Enabled
        {
            get { return true; }
        }

        public virtual object Target
        {
            get
            {
                return Studio.Instance;
            }
            set
            {
                // The object comparison is by reference. Setting the studio instance itself does
                // nothing, and any other value throws ArgumentException.
                if (value != Target)
                {
                    throw new System.ArgumentException("Cant set StudioCommand Target");
                }
            }
        }

        internal Studio StudioInstance
        {
            get
            {
                return Studio.Instance;
            }
        }

        public virtual void Do()
        {
            MessageBox.Show("Not Implemented!");
        }
    }
}
