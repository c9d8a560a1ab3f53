/*
 * Compares two property-expression filter facades on the family filter id, property id and
 * expression, then on the list of referenced condition filter ids by content and order.
 */
using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewFilterByPropertyExpression facades are equal when all their properties are.
/// </summary>
public static class TableViewFilterByPropertyExpressionEqualityComparer
{
    public static bool Equals(ITableViewFilterByPropertyExpression? a, ITableViewFilterByPropertyExpression? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Ids [1,2] in two separate lists match; [1,2] against [2,1] does not.
        return object.Equals(a.FilterByFamilyId, b.FilterByFamilyId)
            && object.Equals(a.PropertyId, b.PropertyId)
            && object.Equals(a.Expression, b.Expression)
            && FacadePropertyComparison.SequenceEquals(a.FiltersByPropertyConditionsIds, b.FiltersByPropertyConditionsIds);
    }
}
