using System.Runtime.InteropServices;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Represents a triangle in 3D space, with explicitly controlled memory layout for GPU interop.
/// </summary>
/// <remarks>This structure is intended for use in scenarios where efficient data transfer to and from GPU
/// memory is required, such as in graphics or compute shaders. The explicit layout ensures that the fields are aligned
/// in memory for optimal performance and compatibility. Each vertex is defined by three coordinates (X, Y, Z), along
/// with an additional component (W) for alignment purposes. The W value is ignored in most computations.</remarks>
[StructLayout(LayoutKind.Explicit, Size = 48)]
struct GpuTriangle            // 48 bytes – aligned to 16 bytes
{
    /// <summary>
    /// Each vertex is padded to a float4, so vertex n starts at byte 16*(n-1) and the struct stride
    /// is 48. The W fields carry no data.
    /// </summary>
    [FieldOffset(0)] public float V1X;
    [FieldOffset(4)] public float V1Y;
    [FieldOffset(8)] public float V1Z;
    [FieldOffset(12)] public float V1W;   // padding (ignored)

    [FieldOffset(16)] public float V2X;
    [FieldOffset(20)] public float V2Y;
    [FieldOffset(24)] public float V2Z;
    [FieldOffset(28)] public float V2W;

    [FieldOffset(32)] public float V3X;
    [FieldOffset(36)] public float V3Y;
    [FieldOffset(40)] public float V3Z;
    [FieldOffset(44)] public float V3W;
}
