using Galmeria.ModelsRepository.BasicData.Building;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IBuilding facades are equal when all their properties are.
/// </summary>
public static class BuildingEqualityComparer
{
    public static bool Equals(IBuilding? a, IBuilding? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.BuildingName, b.BuildingName);
    }
}
