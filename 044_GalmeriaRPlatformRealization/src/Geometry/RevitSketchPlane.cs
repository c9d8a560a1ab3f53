/*
 * Wraps an existing Revit sketch plane, keeping the raw object public and turning its plane
 * reference into an element reference.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class RevitSketchPlane : RevitElement, IRevitSketchPlane
    {
        public RevitSketchPlane(SketchPlane sketchPlane)
            : base(sketchPlane)
        {
            Guard.ThrowIf.Argument.IsNull(sketchPlane, nameof(sketchPlane));

            SketchPlane = sketchPlane;
        }

        public SketchPlane SketchPlane { get; }

        public IElementReference GetPlaneReference()
        {
            // Unlike Plane.GetReference, this creates no element and only wraps the reference of
            // the sketch plane already held.
            return new ElementReference(SketchPlane.GetPlaneReference());
        }
    }
}
