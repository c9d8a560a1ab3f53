/*
 * Abstract base for filters. Subclasses produce the condition text, while this class holds the
 * sort items and joins them into an order clause.
 */
using System.Collections.Generic;
using System.Text;

namespace Galmeria.Data
{
    public abstract class DataFilter : IDataFilter
    {
        #region Implementation of IFilter

        public abstract string  GetFilter();

        private List<DataSortOrderItem> _sortOrderList = new List<DataSortOrderItem>();

        public List<DataSortOrderItem> SortOrderList
        {
            get { return _sortOrderList; }
        }

        public string GetSortOrder()
        {
            var builder = new StringBuilder();
            builder.Append("");
            foreach (var sortOrderItem in _sortOrderList)
            {
                // A comma goes before every item except the first. Items Name ASC and Id DESC give
                // "Name ASC,Id DESC", and an empty list gives "".
                if (builder.Length > 0)
                {
                    builder.Append(",");
                }
                var order = sortOrderItem.Order == DataSortOrderEnum.ASC ? "ASC" : "DESC"; 
                builder.Append(sortOrderItem.Field +" "+ order);
            }

            return builder.ToString();
        }
        #endregion
    }
}
