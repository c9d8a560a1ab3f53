/*
 * Wraps a MeshView's material id and triangle list and gives the pair value equality: two graphics
 * are equal when their material ids match and their triangles are equal one by one in the same
 * order. The hash combines the same two parts, so equal graphics hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Geometry.Objects.Mesh;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о графической информации.
    /// </summary>
    public sealed class Graphic : IEquatable<Graphic>
    {
        /// <summary>
        /// Указывает идентификатор материала.
        /// </summary>
        public int MaterialId { get; }

        /// <summary>
        /// Указывает информацию о mesh.
        /// </summary>
        public IReadOnlyList<MeshTriangle> MeshTriangles { get; }

        /// <summary>
        /// Создает объект <see cref="Graphic" />.
        /// </summary>
        public Graphic(MeshView mesh)
        {
            Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

            MaterialId = mesh.MaterialId;
            // The MeshView's own list is kept, not copied, so triangles added to that mesh later
            // also appear here and change Equals and GetHashCode.
            MeshTriangles = mesh.Triangles;
        }

        public bool Equals(Graphic other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (MaterialId != other.MaterialId)
                return false;

            // Order matters: the same triangles in a different order make the graphics unequal.
            return MeshTriangles.SequenceEqual(other.MeshTriangles);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            var graphic = obj as Graphic;
            return graphic != null && Equals(graphic);
        }

        public override int GetHashCode()
        {
            // For material 2 and triangles hashing to h1 and h2, the fold gives 31*h1 + h2, and
            // the result is 62 + 31*h1 + h2.
            return MaterialId * 31 + MeshTriangles.Aggregate(0, (current, meshTriangle) => current * 31 + meshTriangle.GetHashCode());
        }
    }
}
