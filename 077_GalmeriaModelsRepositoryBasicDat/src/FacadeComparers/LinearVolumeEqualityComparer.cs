/*
 * Compares two linear-volume facades over their transformation, length, target length,
 * last-element value, and the inbound and outbound profile, width and height, returning false at
 * the first field that differs.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ILinearVolume facades are equal when all their properties are.
/// </summary>
public static class LinearVolumeEqualityComparer
{
    public static bool Equals(ILinearVolume? a, ILinearVolume? b)
    {
        if (ReferenceEquals(a, b)) return true;
        // Both null was already caught by ReferenceEquals above, so reaching this check with a
        // null means exactly one side is missing.
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation)
            && object.Equals(a.Length, b.Length)
            && object.Equals(a.TargetLength, b.TargetLength)
            && object.Equals(a.IsLastElement, b.IsLastElement)
            && object.Equals(a.InProfile, b.InProfile)
            && object.Equals(a.InWidth, b.InWidth)
            && object.Equals(a.InHeight, b.InHeight)
            && object.Equals(a.OutProfile, b.OutProfile)
            && object.Equals(a.OutWidth, b.OutWidth)
            && object.Equals(a.OutHeight, b.OutHeight);
    }
}
