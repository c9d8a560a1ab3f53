using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ICurrentTableViewProfile facades are equal when all their properties are.
/// </summary>
public static class CurrentTableViewProfileEqualityComparer
{
    public static bool Equals(ICurrentTableViewProfile? a, ICurrentTableViewProfile? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ProfileProductId, b.ProfileProductId);
    }
}
