using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewFilter facades are equal when all their properties are.
/// </summary>
public static class TableViewFilterEqualityComparer
{
    public static bool Equals(ITableViewFilter? a, ITableViewFilter? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.GroupId, b.GroupId)
            && object.Equals(a.Index, b.Index);
    }
}
