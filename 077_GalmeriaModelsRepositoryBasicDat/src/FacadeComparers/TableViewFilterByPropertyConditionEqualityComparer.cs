/*
 * Compares two property-condition filter facades on the owning family filter id, property id,
 * reference value and comparison operator, with the identity and null shortcuts before any
 * property is read.
 */
using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewFilterByPropertyCondition facades are equal when all their properties are.
/// </summary>
public static class TableViewFilterByPropertyConditionEqualityComparer
{
    public static bool Equals(ITableViewFilterByPropertyCondition? a, ITableViewFilterByPropertyCondition? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // A null reference value equals only another null.
        return object.Equals(a.FilterByFamilyId, b.FilterByFamilyId)
            && object.Equals(a.PropertyId, b.PropertyId)
            && object.Equals(a.ReferenceValue, b.ReferenceValue)
            && object.Equals(a.ComparisonOperator, b.ComparisonOperator);
    }
}
