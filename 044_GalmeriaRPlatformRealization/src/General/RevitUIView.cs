/*
 * Wraps a Revit UIView, converting its view id to the platform id type and forwarding ZoomToFit.
 */
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitUIView : IRevitUIView
    {
        private UIView View { get; }

        public RevitUIView(UIView view)
        {
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));

            View = view;
        }

        /// <summary>
        /// The id is converted on each read.
        /// </summary>
        public RevitElementId ViewId => View.ViewId.ToGalmeriaId();

        public void ZoomToFit()
        {
            View.ZoomToFit();
        }
    }
}
