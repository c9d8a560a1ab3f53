using System.Runtime.InteropServices;

namespace Galmeria.Geometry.Compression;

/// <summary>
/// P/Invoke surface for the native library; struct layouts and signatures here must match the
/// native side exactly.
/// </summary>
internal static class DracoApi
{
    private const CallingConvention Abi = CallingConvention.Cdecl;
    /// <summary>
    /// Looks for the library only next to this assembly, not on the system search path.
    /// </summary>
    private const DllImportSearchPath DllSearchPath = DllImportSearchPath.AssemblyDirectory;

    /// <summary>
    ///   Draco dynamic library basename.
    /// </summary>
    private const string DllPath = "draco_x64_release";

    /// <returns>
    ///   0 if compression completed successfully, else error code.
    /// </returns>
    [DllImport(DllPath, CallingConvention = Abi, EntryPoint = "tryCompress")]
    [DefaultDllImportSearchPaths(DllSearchPath)]
    internal static extern int TryCompress(
        DecompressedMesh source,
        ref CompressedMesh result,
        int encodeSpeed,
        int decodeSpeed,
        int encodingMethod,
        int positionQuantization,
        int normalQuantization,
        int textureCoordinateQuantization);

    /// <returns>
    ///   0 if decompression completed successfully, else error code.
    /// </returns>
    /// <remarks>
    ///   <paramref name="result" /> will be overwritten by this function.
    /// </remarks>
    [DllImport(DllPath, CallingConvention = Abi, EntryPoint = "tryDecompress")]
    [DefaultDllImportSearchPaths(DllSearchPath)]
    internal static extern int TryDecompress(CompressedMesh source, ref DecompressedMesh result);

    /// <summary>
    ///   Releases memory of <see cref="CompressedMesh" /> after compression.
    /// </summary>
    [DllImport(DllPath, CallingConvention = Abi, EntryPoint = "freeCompressedMeshData")]
    [DefaultDllImportSearchPaths(DllSearchPath)]
    internal static extern void FreeCompressedMeshData(CompressedMesh target);

    /// <summary>
    ///   Releases memory of <see cref="DecompressedMesh" /> after decompression.
    /// </summary>
    [DllImport(DllPath, CallingConvention = Abi, EntryPoint = "freeDecompressedMeshData")]
    [DefaultDllImportSearchPaths(DllSearchPath)]
    internal static extern void FreeDecompressedMeshData(DecompressedMesh target);

    /// <summary>
    ///   These could be viewed as built-in Draco error codes, but these values are created by Galmeria.Geometry.Compression API.
    /// </summary>
    internal static class GalmeriaErrorCode
    {
        /// <summary>
        /// These values must match the codes the native library returns; MeshCompressionException
        /// maps them to messages.
        /// </summary>
        internal const int None = 0;
        internal const int NullArgument = 1;
        internal const int NonPositiveCountArgument = 2;
        internal const int DataCorruptedNoPositions = 3;
        internal const int InvalidEncodingArguments = 4;
    }

    /// <summary>
    ///   Data about compressed data.
    /// </summary>
    /// <remarks>
    ///   There is always a copy in both C# and C++ code, they must stay in sync,
    ///   otherwise runtime error will happen.
    /// </remarks>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CompressedMesh
    {
        internal IntPtr CompressedData;
        internal int CompressedDataSizeBytes;
    }

    /// <summary>
    ///   Data about decompressed data.
    /// </summary>
    /// <remarks>
    ///   There is always a copy in both C# and C++ code, they must stay in sync,
    ///   otherwise runtime error will happen.
    /// </remarks>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DecompressedMesh
    {
        internal int VertexCount;
        internal int TriangleCount;
        internal IntPtr Positions;
        internal IntPtr Normals;
        internal IntPtr Indices;
        internal IntPtr TextureCoordinates;
    }
}
