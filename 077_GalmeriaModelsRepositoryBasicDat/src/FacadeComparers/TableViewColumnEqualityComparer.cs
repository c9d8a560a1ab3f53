using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewColumnInfo facades are equal when all their properties are.
/// </summary>
public static class TableViewColumnEqualityComparer
{
    public static bool Equals(ITableViewColumnInfo? a, ITableViewColumnInfo? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ColumnWidth, b.ColumnWidth)
            && object.Equals(a.DisplayMode, b.DisplayMode)
            && object.Equals(a.Index, b.Index);
    }
}
