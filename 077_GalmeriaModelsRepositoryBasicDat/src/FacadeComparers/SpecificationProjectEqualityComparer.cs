using Galmeria.ModelsRepository.BasicData.Specification;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpecificationProject facades are equal when all their properties are.
/// </summary>
public static class SpecificationProjectEqualityComparer
{
    public static bool Equals(ISpecificationProject? a, ISpecificationProject? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.IncludeInSpecification, b.IncludeInSpecification)
            && object.Equals(a.Comment, b.Comment);
    }
}
