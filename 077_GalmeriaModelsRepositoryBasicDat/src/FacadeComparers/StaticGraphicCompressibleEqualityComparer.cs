/*
 * Matches two compressible static-graphic facades on colour, cut direction, cut start, cut length
 * and the compressed mesh. Unlike the face and vertex lists in StaticGraphicEqualityComparer, the
 * mesh goes through object.Equals rather than an element-by-element comparison.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IStaticGraphicCompressible facades are equal when all their properties are.
/// </summary>
public static class StaticGraphicCompressibleEqualityComparer
{
    public static bool Equals(IStaticGraphicCompressible? a, IStaticGraphicCompressible? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Color, b.Color)
            && object.Equals(a.CutDirection, b.CutDirection)
            && object.Equals(a.CutStart, b.CutStart)
            && object.Equals(a.CutLength, b.CutLength)
            && object.Equals(a.CompressedMesh, b.CompressedMesh);
    }
}
