/*
 * Matches two table-view group facades on parent group id, GroupUp, the initial value setting
 * method and initial counter value, the index, and the empty-row counts before and after
 * subgroups.
 */
using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewGroup facades are equal when all their properties are.
/// </summary>
public static class TableViewGroupEqualityComparer
{
    public static bool Equals(ITableViewGroup? a, ITableViewGroup? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // A null parent group id on both sides counts as equal under object.Equals.
        return object.Equals(a.ParentGroupId, b.ParentGroupId)
            && object.Equals(a.GroupUp, b.GroupUp)
            && object.Equals(a.InitialValueSettingMethod, b.InitialValueSettingMethod)
            && object.Equals(a.InitialCounterValue, b.InitialCounterValue)
            && object.Equals(a.Index, b.Index)
            && object.Equals(a.NumberOfEmptyRowsBeforeSubGroups, b.NumberOfEmptyRowsBeforeSubGroups)
            && object.Equals(a.NumberOfEmptyRowsAfterSubGroups, b.NumberOfEmptyRowsAfterSubGroups);
    }
}
