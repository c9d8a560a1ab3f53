/*
 * Compares two static-graphic facades on colour and the three cut values with object.Equals, then
 * on vertices and faces by content through FacadePropertyComparison.SequenceEquals. Because of the
 * && chain, the lists are walked only once the single-valued fields agree.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IStaticGraphic facades are equal when all their properties are.
/// </summary>
public static class StaticGraphicEqualityComparer
{
    public static bool Equals(IStaticGraphic? a, IStaticGraphic? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Color, b.Color)
            && object.Equals(a.CutDirection, b.CutDirection)
            && object.Equals(a.CutStart, b.CutStart)
            && object.Equals(a.CutLength, b.CutLength)
            && FacadePropertyComparison.SequenceEquals(a.Vertices, b.Vertices)
            && FacadePropertyComparison.SequenceEquals(a.Faces, b.Faces);
    }
}
