using Galmeria.ModelsRepository.BasicData.Levels;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IVisibleLevelsSelection facades are equal when all their properties are.
/// </summary>
public static class VisibleLevelsSelectionEqualityComparer
{
    public static bool Equals(IVisibleLevelsSelection? a, IVisibleLevelsSelection? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return FacadePropertyComparison.SequenceEquals(a.HiddenLevelIds, b.HiddenLevelIds);
    }
}
