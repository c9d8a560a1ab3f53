using Galmeria.ModelsRepository.BasicData.Specification;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpecificationOrder facades are equal when all their properties are.
/// </summary>
public static class SpecificationOrderEqualityComparer
{
    public static bool Equals(ISpecificationOrder? a, ISpecificationOrder? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return FacadePropertyComparison.DictionaryEquals(a.Order, b.Order);
    }
}
