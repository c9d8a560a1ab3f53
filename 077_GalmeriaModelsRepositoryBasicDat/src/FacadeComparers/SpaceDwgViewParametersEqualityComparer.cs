/*
 * Matches two space view-parameter facades on the projection setting, circle level radius, level
 * label height, leader arrow length, leader extension segment length and highlighting mode, after
 * the identity and null shortcuts.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpaceDwgViewParameters facades are equal when all their properties are.
/// </summary>
public static class SpaceDwgViewParametersEqualityComparer
{
    public static bool Equals(ISpaceDwgViewParameters? a, ISpaceDwgViewParameters? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // All six values must match; the first unequal one ends the check.
        return object.Equals(a.ShowProjection, b.ShowProjection)
            && object.Equals(a.CircleLevelRadius, b.CircleLevelRadius)
            && object.Equals(a.LabelLevelHeight, b.LabelLevelHeight)
            && object.Equals(a.LeaderArrowLength, b.LeaderArrowLength)
            && object.Equals(a.LeaderExtensionLineElementLength, b.LeaderExtensionLineElementLength)
            && object.Equals(a.ElementHighlightingMode, b.ElementHighlightingMode);
    }
}
