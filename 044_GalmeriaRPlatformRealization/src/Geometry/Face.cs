/*
 * Wraps a host face and exposes projection, normals, bounds, edge curves and triangulation through
 * the platform's geometry types. Triangle queries go through Triangulate, which yields a Mesh
 * wrapper whose triangles are converted to the platform's triangle type. The material-keyed
 * variant groups all triangles under the face's single material id. Where the host answers with
 * null, as for projection and triangulation, these methods return null instead of a wrapper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using MeshTriangle = Galmeria.Geometry.Objects.Mesh.MeshTriangle;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal class Face : GeometryObject,IFace
    {
        public Autodesk.Revit.DB.Face RevitFace { get; }

        public Face(Autodesk.Revit.DB.Face revitFace) : base(revitFace)
        {
            if (revitFace == null) throw new ArgumentNullException(nameof(revitFace));
            RevitFace = revitFace;
        }

        public bool IsPlanarFace => (RevitFace as Autodesk.Revit.DB.PlanarFace) != null;

        /// <summary>
        /// The unchecked cast throws InvalidCastException for a non-planar host face, so callers
        /// should test IsPlanarFace first; a new wrapper is built on each read.
        /// </summary>
        public IPlanarFace PlanarFace => 
                         new PlanarFace((Autodesk.Revit.DB.PlanarFace)RevitFace);

        public bool HaveProjection(Position3D point)
        {
            return RevitFace.Project(point.ToXyz()) != null;
        }

        public IIntersectionResult Project(Position3D point)
        {
            var revitProject = RevitFace.Project(point.ToXyz());

            return revitProject!=null ? new IntersectionResult(revitProject) :
                     null;
        }

        public Vector3D ComputeNormal(IUvPoint point)
        {
            if (point == null) throw new ArgumentNullException(nameof(point));
            return RevitFace.ComputeNormal(((UvPoint)point).RevitPoint).ToVector3D();
        }

        /// <summary>
        /// The box is built from the surface points at the maximum and minimum corners of the
        /// face's UV parameter box, passed in that order.
        /// </summary>
        public BoundingBox3D BoundingBox()
        {
            BoundingBoxUV box=RevitFace.GetBoundingBox();

            XYZ upper = RevitFace.Evaluate(box.Max);
            XYZ bottom = RevitFace.Evaluate(box.Min);
            return new BoundingBox3D(upper.ToPosition3D(),bottom.ToPosition3D());
        }

        public IMesh Triangulate()
        {
            var revitMesh=RevitFace.Triangulate();
            return revitMesh != null ? new Mesh(revitMesh) : null;
        }

        public IMesh Triangulate(double levelOfDetail)
        {
            Autodesk.Revit.DB.Mesh revitMesh = RevitFace.Triangulate(levelOfDetail);
            return revitMesh != null ? new Mesh(revitMesh) : null;
        }

        public IEnumerable<ICurve> GetCurves()
        {
            List<ICurve> curves=new List<ICurve>();
            // The host returns one loop per boundary, outer and any holes. Every curve of every
            // loop is appended in turn, so the result is a flat list with no loop structure.
            foreach (var current in RevitFace.GetEdgesAsCurveLoops())
            {
                current.ForEach(c=>curves.Add(new Curve(c)));
            }

            return curves;
        }

        public IEnumerable<MeshTriangle> GetTriangles()
        {
            var mesh = Triangulate();

            // When triangulation gives null, mesh?.TrianglesCount is null, so i < null is false
            // and the sequence is empty rather than throwing.
            for (int i = 0; i < mesh?.TrianglesCount; i++)
            {
                Position3D[] triangle=mesh.GetTriangle(i);
                yield return 
                    new MeshTriangle(triangle[0].ToVector(),triangle[1].ToVector(),triangle[2].ToVector());
            }
        }

        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>
                                                   GetTrianglesWithMaterialId()
        {
            var dict= new Dictionary<int, ReadOnlyCollection<MeshTriangle>>();
            // Exactly one entry is created, keyed by the face's material id and holding every
            // triangle of its triangulation.
            dict.Add(RevitFace.MaterialElementId.IntegerValue,
                                  GetTriangles().ToList().AsReadOnly());
            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(dict);
        }
    }
}
