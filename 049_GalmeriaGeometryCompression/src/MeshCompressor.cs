/*
 * Moves meshes between managed spans and the native Draco library in both directions. Compress
 * pins the wrapper's spans, passes their addresses to TryCompress, checks that the output starts
 * with the DRACO bytes and hands it to the caller's callback. Decompress checks the same prefix on
 * its input, lets the native side fill a DecompressedMesh, wraps those buffers as spans and passes
 * them to its callback. Native buffers live only until the finally block frees them, so each
 * callback must copy any data it needs to keep.
 */
using System.Collections.Immutable;
using System.Text;

namespace Galmeria.Geometry.Compression;

public static partial class MeshCompressor
{
    private static readonly ImmutableArray<byte> DracoPrefix = ImmutableArray.Create(Encoding.UTF8.GetBytes("DRACO"));

    /// <summary>
    /// The callContext argument carries caller state through Compress to the callback without a
    /// closure.
    /// </summary>
    public delegate void CompressAction<in TCallContext>(ReadOnlySpan<byte> span, TCallContext callContext);

    public delegate TResult DecompressAction<out TResult>(MeshWrapper wrapper);

    /// <summary>
    ///   Compresses the given <paramref name="mesh" /> and passes the compressed data to <paramref name="onCompressionSuccess" />.
    /// </summary>
    /// <exception cref="MeshCompressionException">If any native code error has occurred.</exception>
    /// <exception cref="InvalidOperationException">If compressed data begins with something not equal to <c>DRACO</c> keyword.</exception>
    public static unsafe void Compress<TCallContext>(
        MeshWrapper mesh,
        EncodingOptions options,
        CompressAction<TCallContext> onCompressionSuccess,
        TCallContext state)
    {
        // Pinning keeps the managed memory in place while native code reads it; an empty normals
        // or texture-coordinate span yields a null pointer here.
        fixed (float* pPositions = &mesh.Positions.GetPinnableReference())
        fixed (int* pTriangles = &mesh.Triangles.GetPinnableReference())
        fixed (float* pNormals = &mesh.Normals.GetPinnableReference())
        fixed (float* pTextureCoordinates = &mesh.TextureCoordinates.GetPinnableReference())
        {
            var decompressedMesh = new DracoApi.DecompressedMesh
            {
                VertexCount = mesh.VertexCount,
                TriangleCount = mesh.TriangleCount,
                Positions = (IntPtr)pPositions,
                Indices = (IntPtr)pTriangles,
                Normals = (IntPtr)pNormals,
                TextureCoordinates = (IntPtr)pTextureCoordinates
            };


            // Starts zeroed and is filled by TryCompress; the finally block frees it on every
            // path, including when TryCompress returns an error code.
            var compressed = default(DracoApi.CompressedMesh);

            try
            {
                ThrowIf.MeshCompressionFailed(DracoApi.TryCompress(
                    decompressedMesh,
                    ref compressed,
                    options.EncodeSpeed,
                    options.DecodeSpeed,
                    (int)options.CurrentEncodingMethod,
                    options.PositionQuantization,
                    options.NormalQuantization,
                    options.TextureCoordinateQuantization));

                // A view over the native buffer, not a copy, so it becomes invalid once
                // FreeCompressedMeshData runs.
                var data = new ReadOnlySpan<byte>(compressed.CompressedData.ToPointer(), compressed.CompressedDataSizeBytes);

                ThrowIf.Precondition.Failed(data.HasCorrectDracoPrefix(), "compressed data corrupted");

                onCompressionSuccess.Invoke(data, state);
            }
            finally
            {
                DracoApi.FreeCompressedMeshData(compressed);
            }
        }
    }

    /// <summary>
    /// Checks the length first so that slicing cannot throw: a 3-byte or empty input returns false
    /// instead of failing on data[..5].
    /// </summary>
    internal static bool HasCorrectDracoPrefix(this ReadOnlySpan<byte> data) =>
        data.Length >= DracoPrefix.Length &&
        data[..DracoPrefix.Length].SequenceEqual(DracoPrefix.AsSpan());

    /// <summary>
    ///   Decompresses from byte span to <see cref="MeshWrapper" />.
    /// </summary>
    /// <param name="data">Serialized mesh</param>
    /// <param name="onDecompressionSuccess">Delegate applied to successful decompression value.</param>
    /// <exception cref="InvalidOperationException">When serialized data doesn't start with <c>DRACO</c> keyword.</exception>
    /// <exception cref="MeshCompressionException">When some native code execution error has occurred.</exception>
    public static unsafe TResult Decompress<TResult>(
        ReadOnlySpan<byte> data,
        DecompressAction<TResult> onDecompressionSuccess)
    {
        // Rejects input before pinning, so anything shorter than five bytes or with another header
        // never reaches native code.
        ThrowIf.Precondition.Failed(data.HasCorrectDracoPrefix(), "compressed data corrupted");

        fixed (byte* pBytes = &data.GetPinnableReference())
        {
            var source = new DracoApi.CompressedMesh
            {
                CompressedData = (IntPtr)pBytes,
                CompressedDataSizeBytes = data.Length
            };

            var decompressed = default(DracoApi.DecompressedMesh);

            try
            {
                ThrowIf.MeshCompressionFailed(DracoApi.TryDecompress(source, ref decompressed));

                // The constructor validates the native output and may throw, which still runs the
                // finally block; its spans point into native memory rather than holding copies.
                var wrapper = new MeshWrapper(
                    positions: ReadPositions(decompressed.Positions, vertexCount: decompressed.VertexCount),
                    triangles: ReadTriangles(decompressed.Indices, trianglesCount: decompressed.TriangleCount),
                    normals: ReadNormals(decompressed.Normals, vertexCount: decompressed.VertexCount),
                    textureCoordinates: ReadTextureCoordinates(decompressed.TextureCoordinates, vertexCount: decompressed.VertexCount));

                return onDecompressionSuccess.Invoke(wrapper);
            }
            finally
            {
                DracoApi.FreeDecompressedMeshData(decompressed);
            }
        }
    }

    /// <summary>
    /// For example, four vertices give a span of 12 floats.
    /// </summary>
    private static unsafe ReadOnlySpan<float> ReadPositions(
        IntPtr positionsPtr,
        int vertexCount) =>
        new(positionsPtr.ToPointer(), vertexCount * MeshWrapper.ComponentsPerPosition);

    /// <summary>
    /// For example, two triangles give a span of 6 indices.
    /// </summary>
    private static unsafe ReadOnlySpan<int> ReadTriangles(IntPtr trianglesPtr, int trianglesCount) =>
        new(trianglesPtr.ToPointer(), trianglesCount * MeshWrapper.VerticesInTriangle);
}
