/*
 * Matches two filter-by-family facades when the filter id, selected family facade id, family
 * condition, family location and its level, the absence-of-location value and the index are all
 * equal.
 */
using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewFilterByFamily facades are equal when all their properties are.
/// </summary>
public static class TableViewFilterByFamilyEqualityComparer
{
    public static bool Equals(ITableViewFilterByFamily? a, ITableViewFilterByFamily? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Index is part of equality, so two filters that are otherwise identical but sit at
        // different positions do not match.
        return object.Equals(a.FilterId, b.FilterId)
            && object.Equals(a.SelectedFamilyFacadeId, b.SelectedFamilyFacadeId)
            && object.Equals(a.FamilyCondition, b.FamilyCondition)
            && object.Equals(a.FamilyLocation, b.FamilyLocation)
            && object.Equals(a.FamilyLocationLevel, b.FamilyLocationLevel)
            && object.Equals(a.AbsenceFamilyLocation, b.AbsenceFamilyLocation)
            && object.Equals(a.Index, b.Index);
    }
}
