/*
 * Compares two column-reflection facades. Group and column ids, join and sorting types, mask,
 * default value for absent properties, summation kind, separator, post-summation mask and sorting
 * priority go through object.Equals; the four identifier lists are compared by content and order.
 */
using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewColumnReflection facades are equal when all their properties are.
/// </summary>
public static class TableViewColumnReflectionEqualityComparer
{
    public static bool Equals(ITableViewColumnReflection? a, ITableViewColumnReflection? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // The identifier lists use SequenceEquals, so two null lists match, one null list fails,
        // and lists with the same ids in a different order fail.
        return object.Equals(a.GroupId, b.GroupId)
            && object.Equals(a.ColumnId, b.ColumnId)
            && object.Equals(a.JoinType, b.JoinType)
            && object.Equals(a.SortingType, b.SortingType)
            && object.Equals(a.Mask, b.Mask)
            && object.Equals(a.DefaultValueForAbsentProperties, b.DefaultValueForAbsentProperties)
            && FacadePropertyComparison.SequenceEquals(a.FamilyFieldIdentifiers, b.FamilyFieldIdentifiers)
            && FacadePropertyComparison.SequenceEquals(a.NestedFamilyFieldIdentifiers, b.NestedFamilyFieldIdentifiers)
            && FacadePropertyComparison.SequenceEquals(a.CounterIdentifiers, b.CounterIdentifiers)
            && object.Equals(a.SummationKind, b.SummationKind)
            && object.Equals(a.Separator, b.Separator)
            && object.Equals(a.PostSummationMask, b.PostSummationMask)
            && FacadePropertyComparison.SequenceEquals(a.PostSummationCounterIdentifiers, b.PostSummationCounterIdentifiers)
            && object.Equals(a.SortingPriority, b.SortingPriority);
    }
}
