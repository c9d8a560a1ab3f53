/*
 * Solid contract covering faces, intersection with a curve, bounding box, surface area and
 * triangulation.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISolid : IGeometryObject, IComposedOfTriangles
	{
		IEnumerable<IFace> GetFaces();

		ISolidCurveIntersection IntersectWithCurve(ICurve curve);

		BoundingBox3D GetBoundingBox();

		/// <summary>
		/// Unlike IFace.Triangulate, which returns an IMesh, this returns MeshTriangle values
		/// directly; the overload below also takes a level of detail.
		/// </summary>
		IEnumerable<MeshTriangle> Triangulate();

		IEnumerable<MeshTriangle> Triangulate(double levelOfDetail);

		double SurfaceArea { get; }
	}
}
