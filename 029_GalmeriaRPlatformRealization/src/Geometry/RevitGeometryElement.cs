/*
 * Wraps a Revit geometry element so callers can transform it and read its extent in the platform's
 * own geometry types. The transformed result comes back as another wrapper of the same kind.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using Galmeria.Geometry.Objects;
using Revit = Galmeria.RPlatform.Realization.Extensions.RevitXyzExtensions;
using Galmeria.RPlatform.Realization.Extensions;
using BoundingBox3D = Galmeria.Geometry.Objects.BoundingBox3D;
using GeometryElementImplementation = Autodesk.Revit.DB.GeometryElement;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class RevitGeometryElement : GeometryObject, IRevitGeometryElement
	{
		public GeometryElementImplementation RevitElement { get; }

		public RevitGeometryElement(GeometryElementImplementation revitElement) : base(revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
		    RevitElement = revitElement;
		}

		/// <summary>
		/// Wraps the element returned by GetTransformed instead of changing this one; the argument
		/// must be this layer's Transform wrapper or the cast throws.
		/// </summary>
		public IRevitGeometryElement Transform(ITransform transform)
		{
			return new RevitGeometryElement(RevitElement.GetTransformed(((Transform)transform).RevitTransform));
		}

        public BoundingBox3D GetBoundingBox()
        {
            Autodesk.Revit.DB.BoundingBoxXYZ revitBoundingBox = RevitElement.GetBoundingBox();
            // BoundingBox3D takes the maximum corner first, then the minimum; the corners are used
            // as Revit returns them, with no box transform applied.
            return new BoundingBox3D(revitBoundingBox.Max.ToPosition3D(), revitBoundingBox.Min.ToPosition3D());

        }
    }
}
