/*
 * Joins the filter strings of child filters with AND, wraps each in parentheses and skips children
 * whose filter is null or empty. Example: children giving "A=1", "" and "B=2" yield "(A=1) AND
 * (B=2)". With no non-empty child the result is an empty string.
 */
using System.Text;

namespace Galmeria.Data
{
    /// <summary>
    /// Класс для сложных запросов к базе данных - Логическое И
    /// </summary>
    public class DataFilterCompositAnd : DataFilterComposit
    {
        public override string GetFilter()
        {
            StringBuilder result = new StringBuilder();
            foreach (DataFilter filter in Filters)
            {
                string childFilter = filter.GetFilter();
                if (string.IsNullOrEmpty(childFilter))
                {
                    continue;
                }
                if (result.Length != 0)
                {
                    result.Append(" AND ");
                }
                result.Append("(");
                result.Append(childFilter);
                result.Append(")");
            }
            return result.ToString();
        }
    }
}
