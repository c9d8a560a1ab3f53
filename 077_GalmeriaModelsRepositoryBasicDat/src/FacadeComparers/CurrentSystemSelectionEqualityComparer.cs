using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ICurrentSystemSelection facades are equal when all their properties are.
/// </summary>
public static class CurrentSystemSelectionEqualityComparer
{
    public static bool Equals(ICurrentSystemSelection? a, ICurrentSystemSelection? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.SystemId, b.SystemId);
    }
}
