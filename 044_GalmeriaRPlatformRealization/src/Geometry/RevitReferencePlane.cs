/*
 * Wraps a Revit reference plane as a platform element and exposes its Revit reference as an
 * element reference.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class RevitReferencePlane : RevitElement, IRevitReferencePlane
    {
        private readonly ReferencePlane _referencePlane;

        public RevitReferencePlane(ReferencePlane referencePlane)
            : base(referencePlane)
        {
            Guard.ThrowIf.Argument.IsNull(referencePlane, nameof(referencePlane));

            _referencePlane = referencePlane;
        }

        /// <summary>
        /// Recomputed on every read: each access asks Revit for the reference and wraps it in a new
        /// ElementReference.
        /// </summary>
        public IElementReference Reference => new ElementReference(_referencePlane.GetReference());
    }
}
