using System;
using Galmeria.Studio.Forms;

namespace Galmeria.Kit.RectPropertyControl
{
    /// <summary>
    /// A toolbar button of the rect property control; it acts on SelectedObject.
    /// </summary>
    public class RectPropertyGridButtonCommandItem : PropertyGridButtonCommandItem
    {
        public object SelectedObject { get; set; }

        /// <summary>
        /// Hides the base Click; InvokeClick raises only this event, so handlers attached through
        /// the base type are not called by it.
        /// </summary>
        public new event EventHandler<RectPropertyGridButtonEventArg> Click;

        public void InvokeClick(RectPropertyGridButtonEventArg args)
        {
            // With no handler attached the click does nothing.
            if (Click != null)
                Click(this, args);
        }
    }

    public class RectPropertyGridButtonEventArg : EventArgs
    {
        public RectPropertyGridButtonEventArg(object selectedObject, IRectPropertyControl rectPropertyControl)
        {
            SelectedObject = selectedObject;
            RectPropertyControl = rectPropertyControl;
        }

        public object SelectedObject { get; private set; }

        public IRectPropertyControl RectPropertyControl { get; private set; }
    }
}
