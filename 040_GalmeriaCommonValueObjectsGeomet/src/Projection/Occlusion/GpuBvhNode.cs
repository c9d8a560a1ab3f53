using System.Runtime.InteropServices;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Представляет узел структуры данных BVH (Bounding Volume Hierarchy) для ускоренного выполнения трассировки лучей на
/// GPU.
/// </summary>
/// <remarks>Структура <see cref="GpuBvhNode"/> используется для хранения информации о узле дерева BVH,
/// включая границы охвата (AABB), индексы дочерних узлов и диапазон примитивов (треугольников), содержащихся в
/// узле. Она предназначена для взаимодействия с кодом, исполняемым на GPU, и имеет явную разметку памяти для обеспечения
/// совместимости с буферами GPU.</remarks>
[StructLayout(LayoutKind.Explicit, Size = 64)]
struct GpuBvhNode            // aligned to 16 bytes
{
    /// <summary>
    /// The layout must match the GPU-side struct byte for byte. Each node is 64 bytes, min and max
    /// are float4 with the W component unused, and changing an offset breaks the kernel's reads.
    /// </summary>
    [FieldOffset(0)] public float AabbMinX;
    [FieldOffset(4)] public float AabbMinY;
    [FieldOffset(8)] public float AabbMinZ;
    [FieldOffset(12)] public float AabbMinW;      // padding / will be ignored

    [FieldOffset(16)] public float AabbMaxX;
    [FieldOffset(20)] public float AabbMaxY;
    [FieldOffset(24)] public float AabbMaxZ;
    [FieldOffset(28)] public float AabbMaxW;      // padding

    /// <summary>
    /// For a leaf, both children are -1. An internal node uses IsLeaf = 0 and TriCount = 0.
    /// </summary>
    [FieldOffset(32)] public int LeftChild; // -1 if leaf
    [FieldOffset(36)] public int RightChild; // -1 if leaf

    // If this is a leaf, we store the range of primitives
    [FieldOffset(40)] public int FirstTri;
    [FieldOffset(44)] public int TriCount;  // 0 if not a leaf
    [FieldOffset(48)] public int IsLeaf;    // 1 = Leaf, 0 = internal
    /// <summary>
    /// The padding fills the node to exactly 64 bytes, so an array of nodes has a 64-byte stride.
    /// </summary>
    [FieldOffset(52)] public int Padding;
    [FieldOffset(56)] public int Padding2;
    [FieldOffset(60)] public int Padding3;  // full 16-byte alignment
}
