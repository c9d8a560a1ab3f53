/*
 * Wraps a Revit face so callers can work with it in platform types: point projection, normals, a
 * box from the face's parameter range, triangulation and edge curves. Nothing is cached, so every
 * call goes back to the Revit face and converts values again. The triangle methods build on
 * Triangulate, and the material dictionary builds on the triangle list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Argument = Guard.ThrowIf.Argument;
using RevitFace = Autodesk.Revit.DB.Face;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal class Face : GeometryObject, IFace
    {
        public Face(RevitFace revitFace) : base(revitFace)
        {
            Argument.IsNull(revitFace, nameof(revitFace));
            RevitFace = revitFace;
        }

        public RevitFace RevitFace { get; }

        public bool IsPlanarFace => RevitFace is Autodesk.Revit.DB.PlanarFace;

        /// <summary>
        /// The cast is unchecked, so reading this on a non-planar face throws InvalidCastException;
        /// check IsPlanarFace first. Each read creates a new proxy.
        /// </summary>
        public IPlanarFace PlanarFace => new PlanarFace((Autodesk.Revit.DB.PlanarFace) RevitFace);

        public bool HaveProjection(Position3D point) => RevitFace.Project(point.ToXyz()) is not null;

        public IIntersectionResult Project(Position3D point)
        {
            var projection = RevitFace.Project(point.ToXyz());
            return projection is not null ? new IntersectionResult(projection) : null;
        }

        public Vector3D ComputeNormal(IUvPoint point)
        {
            Argument.IsNull(point, nameof(point));
            // Only the UvPoint proxy is accepted; any other IUvPoint implementation fails the
            // cast.
            return RevitFace.ComputeNormal(((UvPoint) point).RevitPoint).ToVector3D();
        }

        public BoundingBox3D BoundingBox()
        {
            // The Min and Max corners of the UV parameter box are evaluated on the surface to give
            // two 3D points, which are passed to BoundingBox3D with max first.
            var boundingBoxUv = RevitFace.GetBoundingBox();
            var max = RevitFace.Evaluate(boundingBoxUv.Max);
            var min = RevitFace.Evaluate(boundingBoxUv.Min);
            return new BoundingBox3D(max.ToPosition3D(), min.ToPosition3D()); 
        }


        public IMesh Triangulate()
        {
            var revitMesh = RevitFace.Triangulate();
            return revitMesh != null ? new Mesh(revitMesh) : null;
        }

        public IMesh Triangulate(double levelOfDetail)
        {
            var revitMesh = RevitFace.Triangulate(levelOfDetail);
            return revitMesh != null ? new Mesh(revitMesh) : null;
        }


        public IEnumerable<ICurve> GetCurves()
        {
            var curves = new List<ICurve>();
            // Edges from all loops go into one flat list in loop order, so which loop a curve came
            // from is not kept.
            foreach (var curveLoop in RevitFace.GetEdgesAsCurveLoops())
                curveLoop.ForEach(c => curves.Add(new Curve(c)));
            return curves;
        }

        public IEnumerable<MeshTriangle> GetTriangles()
        {
            var mesh = Triangulate();
            // If Triangulate returns null, i < null is false and the iterator ends without
            // yielding. Triangulation runs lazily on the first MoveNext.
            for (var i = 0; i < mesh?.TrianglesCount; i++)
            {
                Position3D[] ps = mesh.GetTriangle(i);
                yield return new MeshTriangle(ps[0].ToVector(), ps[1].ToVector(), ps[2].ToVector());
            }
        }

        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId()
        {
            var dictionary = new Dictionary<int, ReadOnlyCollection<MeshTriangle>>();
            // All triangles go under one key, the face's material element id as an integer.
            var materialId = RevitFace.MaterialElementId.IntegerValue;
            var list = GetTriangles().ToList();
            dictionary.Add(materialId, list.AsReadOnly());
            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(dictionary);
        }
    }
}
