using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IHighlightedSystems facades are equal when all their properties are.
/// </summary>
public static class HighlightedSystemsEqualityComparer
{
    public static bool Equals(IHighlightedSystems? a, IHighlightedSystems? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return FacadePropertyComparison.SequenceEquals(a.ExcludedFromHighlightingSystemsIds, b.ExcludedFromHighlightingSystemsIds);
    }
}
