/*
 * Wraps a Revit mesh and exposes its triangles three ways: as vertex arrays, as platform
 * triangles, and as a one-entry dictionary keyed by material. GetTriangles and the dictionary both
 * walk indices 0 to TrianglesCount - 1 through GetTriangle, so all three keep the same order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.Geometry.Objects;
using Argument = Guard.ThrowIf.Argument;
using RevitMesh = Autodesk.Revit.DB.Mesh;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для Mesh
    /// </summary>
    internal sealed class Mesh : GeometryObject, IMesh
    {
        /// <summary>
        ///     Конструктор прокси
        /// </summary>
        public Mesh(RevitMesh revitMesh)
            : base(revitMesh)
        {
            Argument.IsNull(revitMesh, nameof(revitMesh));
            RevitMesh = revitMesh;
        }

        public RevitMesh RevitMesh { get; }

        public int TrianglesCount => RevitMesh.NumTriangles;

        public Position3D[] GetTriangle(int index)
        {
            // MeshTriangle here is Revit's type. The platform triangle is written out in full
            // elsewhere in this file to avoid the name clash. Valid indices run from 0 to
            // TrianglesCount - 1.
            MeshTriangle triangle = RevitMesh.get_Triangle(index);

            return new[]
            {
                triangle.get_Vertex(0).ToPosition3D(), triangle.get_Vertex(1).ToPosition3D(),
                triangle.get_Vertex(2).ToPosition3D()
            };
        }

        public IEnumerable<Galmeria.Geometry.Objects.Mesh.MeshTriangle> GetTriangles()
        {
            // Lazy: vertices are read from Revit as the caller iterates, and a mesh with no
            // triangles yields nothing.
            for (var i = 0; i < TrianglesCount; i++)
            {
                Position3D[] ps = GetTriangle(i);
                yield return new Galmeria.Geometry.Objects.Mesh.MeshTriangle(ps[0].ToVector(), ps[1].ToVector(),
                    ps[2].ToVector());
            }
        }

        public IReadOnlyDictionary<int, ReadOnlyCollection<Galmeria.Geometry.Objects.Mesh.MeshTriangle>>
            GetTrianglesWithMaterialId()
        {
            var dictionary = new Dictionary<int, ReadOnlyCollection<Galmeria.Geometry.Objects.Mesh.MeshTriangle>>();
            // There is only one key, the mesh's material element id as an integer.
            var materialId = RevitMesh.MaterialElementId.IntegerValue;
            var list = GetTriangles().ToList();
            dictionary.Add(materialId, list.AsReadOnly());
            return new ReadOnlyDictionary<int, ReadOnlyCollection<Galmeria.Geometry.Objects.Mesh.MeshTriangle>>(dictionary);
        }
    }
}
