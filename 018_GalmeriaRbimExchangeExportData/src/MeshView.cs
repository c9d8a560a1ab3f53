using System.Collections.Generic;
using Galmeria.Geometry.Objects.Mesh;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о графической информации.
    /// </summary>
    public sealed class MeshView
    {
        /// <summary>
        /// Указывает идентификатор материала.
        /// </summary>
        public int MaterialId { get; }
        
        /// <summary>
        /// Указывает информацию о треугольниках mesh.
        /// </summary>
        public List<MeshTriangle> Triangles { get; } = new List<MeshTriangle>();

        /// <summary>
        /// Создает объект <see cref="MeshView" />.
        /// </summary>
        public MeshView(int materialId)
        {
            // Any material id is accepted without checking it against known materials.
            MaterialId = materialId;
        }

        public void AddTriangles(IEnumerable<MeshTriangle> triangles)
        {
            Guard.ThrowIf.Argument.IsNull(triangles, nameof(triangles));

            // Triangles are appended, so repeated calls accumulate and duplicates are kept.
            Triangles.AddRange(triangles);
        }
    }
}
