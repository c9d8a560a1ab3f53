/*
 * Wraps a Revit plane and turns it into an element reference by creating a sketch plane on it in
 * the given document.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class Plane : IPlane
    {
        public Plane(global::Autodesk.Revit.DB.Plane revitPlane)
        {
            Guard.ThrowIf.Argument.IsNull(revitPlane, nameof(revitPlane));

            RevitPlane = revitPlane;
        }

        public global::Autodesk.Revit.DB.Plane RevitPlane { get; }

        public IElementReference GetReference(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var revitDocument = (RevitDocument)document;
            // Each call adds a new sketch plane element to the document, so repeated calls create
            // separate elements that all lie on the same plane.
            var sketchPlane = SketchPlane.Create(revitDocument.Document, RevitPlane);

            return new ElementReference(sketchPlane.GetPlaneReference());
        }
    }
}
