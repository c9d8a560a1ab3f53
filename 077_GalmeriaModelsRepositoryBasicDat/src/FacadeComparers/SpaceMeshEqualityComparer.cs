/*
 * Compares two space-mesh facades. The transformation, colour and cut settings go through
 * object.Equals, and the face and vertex lists are compared by content through SequenceEquals.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpaceMesh facades are equal when all their properties are.
/// </summary>
public static class SpaceMeshEqualityComparer
{
    public static bool Equals(ISpaceMesh? a, ISpaceMesh? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Vertex lists holding the same elements in another order do not match.
        return object.Equals(a.Transformation, b.Transformation)
            && FacadePropertyComparison.SequenceEquals(a.Faces, b.Faces)
            && FacadePropertyComparison.SequenceEquals(a.Vertices, b.Vertices)
            && object.Equals(a.Color, b.Color)
            && object.Equals(a.CutDirection, b.CutDirection)
            && object.Equals(a.CutStart, b.CutStart)
            && object.Equals(a.CutLength, b.CutLength);
    }
}
