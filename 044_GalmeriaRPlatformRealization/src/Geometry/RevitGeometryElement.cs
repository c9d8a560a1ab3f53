/*
 * Wraps a Revit geometry element so it can be transformed into new copies, and converts its
 * bounding box into the geometry library's position type.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class RevitGeometryElement : GeometryObject, IRevitGeometryElement
    {
        public RevitGeometryElement(Autodesk.Revit.DB.GeometryElement revitElement)
            : base(revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            RevitElement = revitElement;
        }

        public Autodesk.Revit.DB.GeometryElement RevitElement { get; }

        public IRevitGeometryElement Transform(ITransform transform)
        {
            // The cast requires the realization's Transform wrapper; any other ITransform
            // implementation throws InvalidCastException here.
            var revitTransform = ((Transform) transform).RevitTransform;
            // GetTransformed returns a new geometry element, so this wrapper and its RevitElement
            // stay unchanged.
            var transformed = RevitElement.GetTransformed(revitTransform);

            return new RevitGeometryElement(transformed);
        }

        public BoundingBox3D GetBoundingBox()
        {
            var boundingBoxXyz = RevitElement.GetBoundingBox();
            // Max is passed before Min to BoundingBox3D, the same argument order
            // Solid.GetBoundingBox uses.
            var max = boundingBoxXyz.Max.ToPosition3D();
            var min = boundingBoxXyz.Min.ToPosition3D();

            return new BoundingBox3D(max, min);
        }
    }
}
