/*
 * Face contract covering boundary curves, point projection, normals at UV points, triangulation
 * and bounding box.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IFace : IGeometryObject, IComposedOfTriangles
	{
		/// <summary>
		/// Check IsPlanarFace before reading PlanarFace, the flat-face view of this face.
		/// </summary>
		bool IsPlanarFace { get; }
		IPlanarFace PlanarFace { get; }
		IEnumerable<ICurve> GetCurves();
		bool HaveProjection(Position3D point);
		Vector3D ComputeNormal(IUvPoint point);
		IMesh Triangulate();
		IMesh Triangulate(double levelOfDetail);
		IIntersectionResult Project(Position3D point);
		BoundingBox3D BoundingBox();
	}
}
