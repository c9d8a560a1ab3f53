using System.Collections.Generic;
using System.Text;

namespace Galmeria.Data
{
	/// <summary>
	/// Составной фильтр
	/// </summary>
	public abstract class DataFilterComposit : DataFilter
	{
    /// <summary>
    /// Child filters, combined in list order by the subclass's GetFilter.
    /// </summary>
    private List<DataFilter> _filterList = new List<DataFilter>();

    /// <summary>
    /// Набор фильтров
    /// </summary>
    public List<DataFilter> Filters
    {
      get { return _filterList; }
    }


    /// <summary>
    /// Добавить условие
    /// </summary>
    /// <param name="field"></param>
    /// <param name="value"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public DataFilter Add(string field, object value, DataFilterType type)
    {
      var filter = new DataFilterAtom(field, value, type);
      Filters.Add(filter);

      return filter;
    }

    /// <summary>
    /// Добавить условие
    /// </summary>
    /// <param name="field"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public DataFilter Add(string field, object value)
    {
      return Add(field, value, DataFilterType.Equals);
    }

    /// <summary>
    /// Добавить условие AND
    /// </summary>
    /// <param name="field"></param>
    /// <param name="value"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public DataFilterCompositAnd AddAnd(string field, object value, DataFilterType type)
    {
      var filter = new DataFilterCompositAnd();
      filter.Add(field, value, type);
      Filters.Add(filter);

      return filter;
    }

    /// <summary>
    /// Добавить условие AND
    /// </summary>
    /// <param name="field"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public DataFilterCompositAnd AddAnd(string field, object value)
    {
      return AddAnd(field , value, DataFilterType.Equals);
    }


    /// <summary>
    /// Добавить условие OR
    /// </summary>
    /// <param name="field"></param>
    /// <param name="value"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public DataFilterCompositOr AddOr(string field, object value, DataFilterType type)
    {
      var filter = new DataFilterCompositOr();
      filter.Add(field, value, type);
      Filters.Add(filter);

      return filter;
    }

    /// <summary>
    /// Добавить условие OR
    /// </summary>
    /// <param name="field"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public DataFilterCompositOr AddOr(string field, object value)
    {
      return AddOr(field, value, DataFilterType.Equals);
    }

	}

  /// <summary>
  /// Составной фильтр ИЛИ
  /// </summary>
  public class DataFilterCompositOr : DataFilterComposit
  {
    /// <summary>
    /// Получить строку фильтра
    /// </summary>
    /// <returns></returns>
    public override string GetFilter()
    {
      if (Filters.Count == 0)
        return string.Empty;
      
      var sb = new StringBuilder();
      foreach (var item in Filters)
      {
        var itemFilter = item.GetFilter();
        if (string.IsNullOrEmpty(itemFilter))
          continue;
        if (sb.Length != 0)
          sb.Append(" OR ");
        sb.Append("(");
        sb.Append(itemFilter);
        sb.Append(")");
      }

      return sb.ToString();
    }
  }
}
