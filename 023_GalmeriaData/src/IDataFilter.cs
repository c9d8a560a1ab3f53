/*
 * Filter contract that gives a filter string, a sort-order string and the list of sort items.
 * DataSortOrderEnum declares DESC first, so DESC is 0 and ASC is 1.
 */
using System.Collections.Generic;

namespace Galmeria.Data
{
    public interface IDataFilter
    {
        string GetFilter();
        string GetSortOrder();

        List<DataSortOrderItem> SortOrderList { get; }
    }
    public enum DataSortOrderEnum
    {
        DESC,
        ASC
    }
}
