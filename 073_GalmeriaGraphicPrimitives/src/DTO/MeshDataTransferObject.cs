/*
 * Carries a surface mesh in serializable form: vertex positions as millimetre DTOs plus a flat
 * list of face indices. FromMesh turns a Mesh into this form, and ToMesh rebuilds a Mesh but
 * rejects the whole mesh when any vertex has a NaN coordinate.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Mesh;

namespace Galmeria.GraphicPrimitives.DTO
{
    [Serializable]
    public sealed class MeshDataTransferObject
    {
        public MeshDataTransferObject( IReadOnlyList<Position3DDataTransferObject> vertices,
                                       IReadOnlyList<int> faces )
        {
            Guard.ThrowIf.Argument.IsNull( vertices, nameof( vertices ) );
            Guard.ThrowIf.Argument.IsNull( faces, nameof( faces ) );

            Vertices = vertices;
            Faces = faces;
        }


        public IReadOnlyList<Position3DDataTransferObject> Vertices { get; }
        public IReadOnlyList<int> Faces { get; }

        /// <summary>
        /// Получить модель поверхности
        /// </summary>
        public Mesh.Mesh? ToMesh()
        {
            List<Position3D> vertices = new();

            foreach (Position3DDataTransferObject vertex in Vertices)
            {
                // One NaN coordinate anywhere discards the whole mesh;
                // ShellEntityDataTransferObject.ToShellEntity then substitutes an empty mesh.
                if(vertex.HasNaNComponent)
                    return null;

                vertices.Add( vertex.ToPosition() );
            }

            // Faces are handed over unchanged, and their indices are not checked against the
            // vertex count here.
            return new Mesh.Mesh( vertices, Faces );
        }


        /// <summary>
        /// Из модели поверхности
        /// </summary>
        /// <param name="mesh"> Поверхность </param>
        public static MeshDataTransferObject FromMesh( Mesh.Mesh mesh )
        {
            Guard.ThrowIf.Argument.IsNull( mesh, nameof(mesh) );

            return new MeshDataTransferObject( mesh.Vertices.Select( v => Position3DDataTransferObject.FromPosition( v ) ).ToList(),
                                                mesh.Faces );
        }
    }
}
