/*
 * Compares two product view filter facades by their excluded classifications and excluded
 * disciplines, both checked through FacadePropertyComparison.SequenceEquals.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IProductViewFilters facades are equal when all their properties are.
/// </summary>
public static class ProductViewFiltersEqualityComparer
{
    public static bool Equals(IProductViewFilters? a, IProductViewFilters? b)
    {
        // The same reference, including two nulls, is equal without reading any property.
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // The disciplines are compared only once the classifications have matched.
        return FacadePropertyComparison.SequenceEquals(a.ExcludedClassifications, b.ExcludedClassifications)
            && FacadePropertyComparison.SequenceEquals(a.ExcludedDisciplines, b.ExcludedDisciplines);
    }
}
