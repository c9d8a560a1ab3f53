/*
 * Compares two family filter facades by value, treating two nulls as equal and one null as
 * unequal.
 */
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IDwgViewTemplateFamilyFilter facades are equal when all their properties are.
/// </summary>
public static class DwgViewTemplateFamilyFilterEqualityComparer
{
    public static bool Equals(IDwgViewTemplateFamilyFilter? a, IDwgViewTemplateFamilyFilter? b)
    {
        // The same instance, or both null, counts as equal without reading any property.
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // All four properties must match, including the serial number, so otherwise identical
        // filters at different serial numbers are unequal.
        return object.Equals(a.OwningInstanceFilterId, b.OwningInstanceFilterId)
            && object.Equals(a.SelectedFamilyFacadeId, b.SelectedFamilyFacadeId)
            && object.Equals(a.FamilyCondition, b.FamilyCondition)
            && object.Equals(a.SerialNumberInInstanceFilter, b.SerialNumberInInstanceFilter);
    }
}
