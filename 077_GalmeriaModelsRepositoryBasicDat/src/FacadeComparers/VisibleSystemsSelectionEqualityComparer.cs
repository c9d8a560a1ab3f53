using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IVisibleSystemsSelection facades are equal when all their properties are.
/// </summary>
public static class VisibleSystemsSelectionEqualityComparer
{
    public static bool Equals(IVisibleSystemsSelection? a, IVisibleSystemsSelection? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return FacadePropertyComparison.SequenceEquals(a.HiddenSystemIds, b.HiddenSystemIds);
    }
}
