/*
 * Compares two property-filter facades field by field. The owning family filter id, property id
 * and expression go through object.Equals. The condition list goes through
 * FacadePropertyComparison.SequenceEquals, so two distinct lists are compared element by element
 * and in order.
 */
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IDwgViewTemplatePropertyFilter facades are equal when all their properties are.
/// </summary>
public static class DwgViewTemplatePropertyFilterEqualityComparer
{
    public static bool Equals(IDwgViewTemplatePropertyFilter? a, IDwgViewTemplatePropertyFilter? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.OwningFamilyFilterId, b.OwningFamilyFilterId)
            && object.Equals(a.PropertyId, b.PropertyId)
            && object.Equals(a.Expression, b.Expression)
            && FacadePropertyComparison.SequenceEquals(a.PropertyFilterConditions, b.PropertyFilterConditions);
    }
}
