using Galmeria.ModelsRepository.BasicData.Levels;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IHeightFromLevelMark facades are equal when all their properties are.
/// </summary>
public static class HeightFromLevelMarkEqualityComparer
{
    public static bool Equals(IHeightFromLevelMark? a, IHeightFromLevelMark? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.HeightFromLevelMark, b.HeightFromLevelMark);
    }
}
