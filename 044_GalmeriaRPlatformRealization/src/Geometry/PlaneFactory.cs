/*
 * Makes Revit planes from a normal and an origin. The result comes back bare, wrapped as a
 * platform IPlane, or as a sketch plane created in a document.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;

namespace Galmeria.RPlatform.Realization.Geometry
{
	using Galmeria.Geometry.Objects;

	internal sealed class PlaneFactory : IPlaneFactory
	{
		/// <summary>
		/// Returns the bare Revit plane without a platform wrapper.
		/// </summary>
		public static Autodesk.Revit.DB.Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
		{
			return new Autodesk.Revit.DB.Plane(normal, origin);
		}

		public IPlane CreateByNormalAndOrigin(Vector3D normal, Position3D origin)
		{
			return new Plane(new Autodesk.Revit.DB.Plane(normal.ToXyz(), origin.ToXyz()));
		}

		public IRevitSketchPlane CreateSketchPlaneByNormalAndOrigin(IRevitDocument document, Vector3D normal,
			Position3D origin)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));

			var plane = new Autodesk.Revit.DB.Plane(normal.ToXyz(), origin.ToXyz());
			// SketchPlane.Create adds an element to the document, so Revit requires an open
			// transaction here.
			return new RevitSketchPlane(Autodesk.Revit.DB.SketchPlane.Create(((RevitDocument) document).Document, plane));
		}
	}
}
