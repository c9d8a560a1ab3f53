/*
 * Moves a CompressedMesh to and from its DTO. Writing copies the mesh's byte representation into a
 * DtoCompressedMesh, and reading takes the bytes back out and hands them to
 * MeshCompressor.ToCompressedMesh.
 */
using Galmeria.MeshCompression;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoMeshConverter : DtoConverter<CompressedMesh, DtoCompressedMesh>
    {
        public override DtoCompressedMesh ToDto(CompressedMesh mesh)
        {
            ThrowIf.Argument.IsNull(mesh, nameof(mesh));

            return new DtoCompressedMesh(mesh.ByteRepresentation);
        }

        public override CompressedMesh FromDto(DtoCompressedMesh dtoCompressedMesh)
        {
            ThrowIf.Argument.IsNull(dtoCompressedMesh, nameof(dtoCompressedMesh));

            var byteRepresentation = dtoCompressedMesh.ToByteRepresentation();
            
            // This guard makes a null byte representation fail here, with a named variable, rather
            // than inside MeshCompressor.
            ThrowIf.Variable.IsNull(byteRepresentation, nameof(byteRepresentation));
            
            return MeshCompressor.ToCompressedMesh(byteRepresentation);
        }
    }
}
