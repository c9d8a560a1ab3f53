using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IChecks facades are equal when all their properties are.
/// </summary>
public static class ChecksEqualityComparer
{
    public static bool Equals(IChecks? a, IChecks? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.CheckVentilationSystemBreak, b.CheckVentilationSystemBreak);
    }
}
