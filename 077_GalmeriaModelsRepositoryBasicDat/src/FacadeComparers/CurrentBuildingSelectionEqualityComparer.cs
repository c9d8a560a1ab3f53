using Galmeria.ModelsRepository.BasicData.Building;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ICurrentBuildingSelection facades are equal when all their properties are.
/// </summary>
public static class CurrentBuildingSelectionEqualityComparer
{
    public static bool Equals(ICurrentBuildingSelection? a, ICurrentBuildingSelection? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.BuildingId, b.BuildingId);
    }
}
