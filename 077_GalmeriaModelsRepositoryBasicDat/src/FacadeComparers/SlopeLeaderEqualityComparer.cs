/*
 * Treats two slope-leader facades as equal when the common leader settings, from text height
 * through the bound product instance id, and the single text value all match.
 */
using Galmeria.ModelsRepository.BasicData.Leaders;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISlopeLeader facades are equal when all their properties are.
/// </summary>
public static class SlopeLeaderEqualityComparer
{
    public static bool Equals(ISlopeLeader? a, ISlopeLeader? b)
    {
        if (ReferenceEquals(a, b)) return true;
        // A single null side returns false, so a missing facade never equals a present one.
        if (a is null || b is null) return false;

        // Qualifying with object picks the static two-argument object.Equals instead of this
        // class's own Equals overload.
        return object.Equals(a.TextHeight, b.TextHeight)
            && object.Equals(a.IndentAroundText, b.IndentAroundText)
            && object.Equals(a.HasFrame, b.HasFrame)
            && object.Equals(a.HideBackground, b.HideBackground)
            && object.Equals(a.HasExtensionLine, b.HasExtensionLine)
            && object.Equals(a.ExtensionLineType, b.ExtensionLineType)
            && object.Equals(a.DisplayMode, b.DisplayMode)
            && object.Equals(a.PositionBindingKind, b.PositionBindingKind)
            && object.Equals(a.Position, b.Position)
            && object.Equals(a.ExtensionLinePosition, b.ExtensionLinePosition)
            && object.Equals(a.PositionHeight, b.PositionHeight)
            && object.Equals(a.IdOfBoundProductInstance, b.IdOfBoundProductInstance)
            && object.Equals(a.Text, b.Text);
    }
}
