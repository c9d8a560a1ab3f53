using Galmeria.ModelsRepository.BasicData.Levels;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IAdditionalLevelParameters facades are equal when all their properties are.
/// </summary>
public static class AdditionalLevelParametersEqualityComparer
{
    public static bool Equals(IAdditionalLevelParameters? a, IAdditionalLevelParameters? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.LevelElevationMark, b.LevelElevationMark);
    }
}
