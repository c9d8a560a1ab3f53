/*
 * Treats two level facades as equal when the back and ahead coordinates on X and Y, the label and
 * the level name all match; identity returns true early and a single null returns false.
 */
using Galmeria.ModelsRepository.BasicData.Levels;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ILevel facades are equal when all their properties are.
/// </summary>
public static class LevelEqualityComparer
{
    public static bool Equals(ILevel? a, ILevel? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.BackX, b.BackX)
            && object.Equals(a.AheadX, b.AheadX)
            && object.Equals(a.BackY, b.BackY)
            && object.Equals(a.AheadY, b.AheadY)
            && object.Equals(a.Label, b.Label)
            && object.Equals(a.LevelName, b.LevelName);
    }
}
