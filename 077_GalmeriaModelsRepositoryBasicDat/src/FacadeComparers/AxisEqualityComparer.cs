/*
 * Compares two axis facades by value, treating two nulls as equal and one null as unequal.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IAxis facades are equal when all their properties are.
/// </summary>
public static class AxisEqualityComparer
{
    public static bool Equals(IAxis? a, IAxis? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // object.Equals handles null properties, and && stops at the first difference. The point
        // sequence goes through FacadePropertyComparison.SequenceEquals rather than object.Equals.
        return object.Equals(a.TraceSegmentInterpolation, b.TraceSegmentInterpolation)
            && FacadePropertyComparison.SequenceEquals(a.InterpolationPoints, b.InterpolationPoints)
            && object.Equals(a.BeginOffset, b.BeginOffset)
            && object.Equals(a.EndOffset, b.EndOffset);
    }
}
