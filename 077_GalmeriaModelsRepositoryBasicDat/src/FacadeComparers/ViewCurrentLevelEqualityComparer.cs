using Galmeria.ModelsRepository.BasicData.Levels;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IViewCurrentLevel facades are equal when all their properties are.
/// </summary>
public static class ViewCurrentLevelEqualityComparer
{
    public static bool Equals(IViewCurrentLevel? a, IViewCurrentLevel? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.LevelId, b.LevelId);
    }
}
