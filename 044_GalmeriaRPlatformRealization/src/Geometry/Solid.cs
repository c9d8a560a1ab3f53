/*
 * Wraps a Revit solid and converts it into the geometry library's forms: face wrappers, flat
 * triangle lists and triangle lists grouped by material id. Triangulation walks GetFaces, meshes
 * each face at a level of detail and keeps only triangles that report IsValid. GetTriangles and
 * the parameterless Triangulate both use the fixed 0.5 detail. Grouping by material leaves the
 * per-face work to each face and merges the results into one read-only dictionary.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using MeshTriangle = Galmeria.Geometry.Objects.Mesh.MeshTriangle;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class Solid : GeometryObject, ISolid
    {
        private const double DefaultLevelOfDetail = 0.5;

        public Solid(global::Autodesk.Revit.DB.Solid revitSolid)
            : base(revitSolid)
        {
            Guard.ThrowIf.Argument.IsNull(revitSolid, nameof(revitSolid));

            RevitSolid = revitSolid;
        }

        public global::Autodesk.Revit.DB.Solid RevitSolid { get; }

        public double SurfaceArea => RevitSolid.SurfaceArea;

        public IEnumerable<IFace> GetFaces()
        {
            // Faces that are not Revit Face objects are skipped by OfType; the sequence is lazy,
            // so new wrappers are made each time it is enumerated.
            return RevitSolid.Faces.OfType<global::Autodesk.Revit.DB.Face>().Select(f => new Realization.Geometry.Face(f));
        }

        public ISolidCurveIntersection IntersectWithCurve(ICurve curve)
        {
            Guard.ThrowIf.Argument.IsNull(curve, nameof(curve));

            // The curve must be the realization's Curve wrapper; null is passed for Revit's
            // intersection options.
            var intersection = RevitSolid.IntersectWithCurve(((Curve) curve).RevitCurve, null);

            return new SolidCurveIntersection(intersection);
        }

        public IEnumerable<MeshTriangle> Triangulate()
        {
            return Triangulate(DefaultLevelOfDetail);
        }

        public IEnumerable<MeshTriangle> Triangulate(double levelOfDetail)
        {
            var result = new List<MeshTriangle>();
            var faces = GetFaces();

            foreach (var face in faces)
            {
                var mesh = face.Triangulate(levelOfDetail);
                // When a face yields no mesh, trianglesCount is null and i < null is false, so the
                // loop is skipped and that face adds nothing.
                var trianglesCount = mesh?.TrianglesCount;

                for (var i = 0; i < trianglesCount; i++)
                {
                    var points = mesh.GetTriangle(i);
                    var firstVector = points[0].ToVector();
                    var secondVector = points[1].ToVector();
                    var thirdVector = points[2].ToVector();

                    var meshTriangle = new MeshTriangle(firstVector, secondVector, thirdVector);

                    // Triangles that fail IsValid are dropped, so the result can hold fewer
                    // triangles than the meshes report.
                    if (meshTriangle.IsValid)
                    {
                        result.Add(meshTriangle);
                    }
                }
            }

            return result;
        }

        public BoundingBox3D GetBoundingBox()
        {
            var boundingBoxXyz = RevitSolid.GetBoundingBox();
            // Min and max are mapped through the box's own transform so the returned corners are
            // in model coordinates rather than the box's local frame.
            var transform = boundingBoxXyz.Transform;

            var max = boundingBoxXyz.Max;
            var min = boundingBoxXyz.Min;

            var transformedMax = transform.OfPoint(max);
            var transformedMin = transform.OfPoint(min);

            return new BoundingBox3D(transformedMax.ToPosition3D(), transformedMin.ToPosition3D());
        }

        public IEnumerable<MeshTriangle> GetTriangles()
        {
            return Triangulate();
        }

        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId()
        {
            var faceTriangles = new Dictionary<int, List<MeshTriangle>>();
            var faces = GetFaces();

            foreach (var face in faces)
            {
                var indexedTriangles = face.GetTrianglesWithMaterialId();

                foreach (var kvp in indexedTriangles)
                {
                    var materialId = kvp.Key;
                    // ToList copies the face's triangles, so AddRange below grows this list and
                    // never the face's own collection.
                    var triangles = kvp.Value.ToList();
                    // A material id found on several faces is merged: for example, id 7 with 3
                    // triangles on one face and 2 on the next ends as one entry of 5, in face
                    // order.
                    var hasCollection = faceTriangles.TryGetValue(materialId, out var collection);

                    if (hasCollection)
                    {
                        collection.AddRange(triangles);
                    }
                    else
                    {
                        faceTriangles.Add(materialId, triangles);
                    }
                }
            }

            // Each list is wrapped read-only without copying, and the dictionary is wrapped too,
            // so callers can neither add keys nor change the lists.
            var result = faceTriangles.ToDictionary(item => item.Key, item => item.Value.AsReadOnly());

            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(result);
        }
    }
}
