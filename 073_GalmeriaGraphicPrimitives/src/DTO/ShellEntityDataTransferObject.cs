/*
 * Pairs a serializable mesh with a colour and rebuilds a ShellEntity from them.
 */
using System.Collections.Immutable;
using Galmeria.CommonValueObjects;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Mesh;

namespace Galmeria.GraphicPrimitives.DTO
{
    [Serializable]
    public sealed class ShellEntityDataTransferObject
    {
        public ShellEntityDataTransferObject( MeshDataTransferObject mesh, Color color )
        {
            Guard.ThrowIf.Argument.IsNull( mesh, nameof( mesh ) );
            Guard.ThrowIf.Argument.IsNull( color, nameof( color ) );

            Mesh = mesh;
            Color = color;
        }


        /// <summary>
        /// Поверхность
        /// </summary>
        public MeshDataTransferObject Mesh { get; }
        /// <summary>
        /// Цвет
        /// </summary>
        public Color Color { get; }


        /// <summary>
        /// Получить объекта оболочки
        /// </summary>
        public ShellEntity ToShellEntity()
        {
            // When ToMesh returns null because a vertex has a NaN coordinate, an empty mesh with
            // no vertices and no faces is used instead. A ShellEntity is always produced, and only
            // the geometry is dropped.
            return new ShellEntity( Mesh.ToMesh() ?? new Mesh.Mesh( ImmutableArray<Position3D>.Empty, ImmutableArray<int>.Empty ), Color );
        }
    }
}
