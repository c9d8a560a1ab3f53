using Galmeria.ModelsRepository.BasicData.Specification;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpecificationType facades are equal when all their properties are.
/// </summary>
public static class SpecificationTypeEqualityComparer
{
    public static bool Equals(ISpecificationType? a, ISpecificationType? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Type, b.Type);
    }
}
