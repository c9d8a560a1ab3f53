/*
 * Wraps a host triangle mesh and converts its triangles to the platform's position and triangle
 * types. GetTriangle reads one triangle's three vertices. GetTriangles walks indices 0 to count−1
 * lazily through GetTriangle. The material-keyed variant collects every triangle under the mesh's
 * single material id. Face triangulation results are returned as this class.
 */
using System;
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
    internal sealed class Mesh:GeometryObject,IMesh
    {
        public Autodesk.Revit.DB.Mesh RevitMesh { get; }

        public Mesh(Autodesk.Revit.DB.Mesh revitMesh) : base(revitMesh)
        {
            if (revitMesh == null) throw new ArgumentNullException(nameof(revitMesh));
            RevitMesh = revitMesh;
        }

        public int TrianglesCount => RevitMesh.NumTriangles;

        /// <summary>
        /// index must lie in 0..TrianglesCount−1; the three vertices are returned in host order 0,
        /// 1, 2.
        /// </summary>
        public Position3D[] GetTriangle(int index)
        {
            Autodesk.Revit.DB.MeshTriangle triangle = RevitMesh.get_Triangle(index);
            return new[]
                     {
                         triangle.get_Vertex(0).ToPosition3D(),
                         triangle.get_Vertex(1).ToPosition3D(),
                         triangle.get_Vertex(2).ToPosition3D()
                     };
        }

        public IEnumerable<MeshTriangle> GetTriangles()
        {

            // Nothing is read until the sequence is enumerated, and the count is re-read on each
            // pass.
            for (int i = 0; i < TrianglesCount; i++)
            {
                Position3D[] triangle = GetTriangle(i);
                yield return 
                    new MeshTriangle(triangle[0].ToVector(), triangle[1].ToVector(), triangle[2].ToVector());
            }
        }

        // ReSharper disable once UnusedMember.Global
        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>
                                    GetTrianglesWithMaterialId()
        {
            Dictionary<int, ReadOnlyCollection<MeshTriangle>> dict=
                new Dictionary<int, ReadOnlyCollection<MeshTriangle>>();
            // A mesh with ten triangles produces a dictionary with one key, the material id,
            // mapped to all ten triangles.
            int id = RevitMesh.MaterialElementId.IntegerValue;
            var meshTriangles = GetTriangles().ToList().AsReadOnly();
            dict.Add(id,meshTriangles);
            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(dict);
        }
    }
}
