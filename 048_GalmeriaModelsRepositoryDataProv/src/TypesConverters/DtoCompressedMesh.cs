/*
 * Holds a compressed mesh's bytes for serialization; the parameterless constructor leaves them
 * null for a deserializer to fill.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> DTO of a compressed mesh: its bytes. </summary>
    [Serializable]
    public sealed class DtoCompressedMesh
    {
        public DtoCompressedMesh()
        {
        }

        public DtoCompressedMesh(byte[] byteRepresentation)
        {
            Guard.ThrowIf.Argument.IsNull(byteRepresentation, nameof(byteRepresentation));

            ByteRepresentation = byteRepresentation;
        }

        public byte[]? ByteRepresentation { get; set; }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public byte[]? ToByteRepresentation() => ByteRepresentation;
    }
}
