using Galmeria.ModelsRepository.BasicData.Levels;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IProductCurrentLevel facades are equal when all their properties are.
/// </summary>
public static class ProductCurrentLevelEqualityComparer
{
    public static bool Equals(IProductCurrentLevel? a, IProductCurrentLevel? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.LevelId, b.LevelId);
    }
}
