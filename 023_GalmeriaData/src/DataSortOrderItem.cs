/*
 * Immutable pair of a bracketed field name and a sort direction, both fixed at construction and
 * exposed through getters only.
 */
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using Galmeria.Utils;

namespace Galmeria.Data
{
    public class DataSortOrderItem
    {
        string _field;
        public string Field
        {
            get { return _field; }
        }

        DataSortOrderEnum _order;
        public DataSortOrderEnum Order
        {
            get { return _order; }
        }

        public DataSortOrderItem(string field, DataSortOrderEnum order)
        {
            // Wraps the name in square brackets, so "Name" becomes "[Name]". A name that already
            // has brackets gets a second pair, and a null name becomes "[]".
            _field = "[" + field + "]";
            _order = order;
        }
    }
}
