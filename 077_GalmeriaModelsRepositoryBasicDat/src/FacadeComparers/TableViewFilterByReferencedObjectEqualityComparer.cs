using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewFilterByReferencedObject facades are equal when all their properties are.
/// </summary>
public static class TableViewFilterByReferencedObjectEqualityComparer
{
    public static bool Equals(ITableViewFilterByReferencedObject? a, ITableViewFilterByReferencedObject? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.FilterByPropertyId, b.FilterByPropertyId);
    }
}
