using Galmeria.SCS;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS
{
    /// <summary>
    /// Ops object wrapper.
    /// </summary>
    public class OpsObjectWrapper : ItemComposite
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpsObjectWrapper"/> class.
        /// </summary>
        /// <param name="device">Bus device.</param>
        public OpsObjectWrapper(IBusDevice device)
        {
            // A null device leaves Text, Image and Device unset, so Device can be null.
            if (device != null)
            {
                this.Text = device.TitleName;
                Image = device.Image;
                Device = device;
            }
        }

        public IBusDevice Device { get; private set; }
    }
}
