/*
 * Wraps a Revit solid and exposes its faces, curve intersections, bounding box and triangles in
 * platform types. Both triangle methods walk the face wrappers from GetFaces: Triangulate flattens
 * each face mesh into one list of valid triangles, and GetTrianglesWithMaterialId merges each
 * face's per-material triangles into one dictionary keyed by material id. GetTriangles is
 * Triangulate at the default level of detail.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Guard;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Extensions;
using BoundingBox3D = Galmeria.Geometry.Objects.BoundingBox3D;
using Mesh1 = Galmeria.Geometry.Objects.Mesh.Mesh;
using MeshTriangle = Galmeria.Geometry.Objects.Mesh.MeshTriangle;
using SolidImplementation = Autodesk.Revit.DB.Solid;
using FaceImplementation = Autodesk.Revit.DB.Face;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class Solid : GeometryObject, ISolid
	{
		public SolidImplementation RevitSolid { get; }

		public double SurfaceArea => RevitSolid.SurfaceArea;

		public Solid(SolidImplementation revitSolid) : base(revitSolid)
		{
			Guard.ThrowIf.Argument.IsNull(revitSolid, nameof(revitSolid));
			RevitSolid = revitSolid;
		}

		/// <summary>
		/// Used when the caller gives no level of detail; it is passed unchanged to each face's
		/// Triangulate.
		/// </summary>
		private const double DefaultLevelOfDetail = 0.5d;
		public IEnumerable<IFace> GetFaces()
		{
			// Lazy: every enumeration walks the Revit face array again and wraps each face in a
			// new Face.
			return RevitSolid.Faces.OfType<FaceImplementation>().Select(f => new Face(f));
		}

		public ISolidCurveIntersection IntersectWithCurve(ICurve curve)
		{
			Guard.ThrowIf.Argument.IsNull(curve, nameof(curve));
			// The curve must be this layer's Curve wrapper or the cast throws; no intersection
			// options are passed.
			var result = RevitSolid.IntersectWithCurve(((Curve) curve).RevitCurve, null);

			return new SolidCurveIntersection(result);
		}

		public IEnumerable<MeshTriangle> Triangulate() => Triangulate(DefaultLevelOfDetail);
		
		public IEnumerable<MeshTriangle> Triangulate(double levelOfDetail)
		{
			var triangles = new List<MeshTriangle>();
			foreach (IFace face in GetFaces())
			{
				IMesh mesh = face.Triangulate(levelOfDetail);
				// If a face returns no mesh, mesh?.TrianglesCount is null and i < null is false,
				// so that face adds nothing.
				for (int i = 0; i < mesh?.TrianglesCount; ++i)
				{
					Galmeria.Geometry.Objects.Position3D[] meshTriangle = mesh.GetTriangle(i);
					Galmeria.Geometry.Objects.Vector3D a = meshTriangle[0].ToVector();
					Galmeria.Geometry.Objects.Vector3D b = meshTriangle[1].ToVector();
					Galmeria.Geometry.Objects.Vector3D c = meshTriangle[2].ToVector();

					var meshTriangleGeometryObject = new MeshTriangle(a, b, c);
					// Triangles whose IsValid is false are dropped, so the result can hold fewer
					// triangles than the meshes report.
					if (meshTriangleGeometryObject.IsValid)
						triangles.Add(meshTriangleGeometryObject);
				}
			}

			return triangles;
		}

        public BoundingBox3D GetBoundingBox()
        {
            var revitBoundingBox = RevitSolid.GetBoundingBox();
            // Revit box corners are in the box's own coordinate system; mapping them through its
            // Transform gives model coordinates.
            var transform = revitBoundingBox.Transform;
            var max = transform.OfPoint(revitBoundingBox.Max);
            var min = transform.OfPoint(revitBoundingBox.Min);

            return new BoundingBox3D(max.ToPosition3D(), min.ToPosition3D());
        }
        public IEnumerable<Galmeria.Geometry.Objects.Mesh.MeshTriangle> GetTriangles()
		{
			return Triangulate();
		}

        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId()
        {
            Dictionary<int, List<MeshTriangle>> trianglesByMaterialId = new Dictionary<int, List<MeshTriangle>>();
            foreach (IFace face in GetFaces())
            {
                // Every face must implement IComposedOfTriangles or this cast throws.
                var triangleByFace = ((IComposedOfTriangles) face).GetTrianglesWithMaterialId();
                foreach (KeyValuePair<int, ReadOnlyCollection<MeshTriangle>> pair in triangleByFace)
                {
                    int id = pair.Key;
                    // ToList copies the triangles, so the AddRange below grows this method's own
                    // list and never the face's collection.
                    List<MeshTriangle> listTrianglesCollection = pair.Value.ToList();

                    // Faces giving {5:[t1,t2]} and {5:[t3], 7:[t4]} merge to {5:[t1,t2,t3],
                    // 7:[t4]}.
                    if (trianglesByMaterialId.TryGetValue(id, out var list))
                    {
                        list.AddRange(listTrianglesCollection);
                    }
                    else
                    {
                        trianglesByMaterialId.Add(id, listTrianglesCollection);
                    }
                }
            }

            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(trianglesByMaterialId.ToDictionary(item => item.Key,
                item => item.Value.AsReadOnly()));
        }
    }
}
