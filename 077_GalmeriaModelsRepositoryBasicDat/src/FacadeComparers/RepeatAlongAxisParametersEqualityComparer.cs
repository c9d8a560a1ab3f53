/*
 * Matches two repeat-along-axis parameter facades when the transformation, the spacing between
 * elements and the minimum length of the last segment are all equal under object.Equals.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IRepeatAlongAxisParameters facades are equal when all their properties are.
/// </summary>
public static class RepeatAlongAxisParametersEqualityComparer
{
    public static bool Equals(IRepeatAlongAxisParameters? a, IRepeatAlongAxisParameters? b)
    {
        // The same instance, or null on both sides, is equal without reading any property.
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation)
            && object.Equals(a.DistanceBetweenElements, b.DistanceBetweenElements)
            && object.Equals(a.MinimumLastSegmentLengthBetweenElements, b.MinimumLastSegmentLengthBetweenElements);
    }
}
