namespace Galmeria.Geometry.Compression;

public static partial class MeshCompressor
{
    /// <summary>
    /// Normals are optional: a null pointer gives an empty span, else vertexCount times 3 floats.
    /// </summary>
    private static unsafe ReadOnlySpan<float> ReadNormals(IntPtr normalsPtr, int vertexCount) =>
        normalsPtr == IntPtr.Zero
            ? ReadOnlySpan<float>.Empty
            : new(normalsPtr.ToPointer(), vertexCount * MeshWrapper.ComponentsPerNormal);

    /// <summary>
    /// Texture coordinates are optional: a null pointer gives an empty span, else vertexCount times 2 floats.
    /// </summary>
    private static unsafe ReadOnlySpan<float> ReadTextureCoordinates(IntPtr textureCoordinatesPtr, int vertexCount) =>
        textureCoordinatesPtr == IntPtr.Zero
            ? ReadOnlySpan<float>.Empty
            : new(textureCoordinatesPtr.ToPointer(), vertexCount * MeshWrapper.ComponentsPerTextureCoordinates);
}
