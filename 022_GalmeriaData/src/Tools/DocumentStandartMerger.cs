/*
 * Visits each table in a data source that has both a field with Text "Нормативный документ" and
 * one with Text "Стандарт". For each row, it moves a non-empty value of the second into the first
 * and then blanks the second.
 */
namespace Galmeria.Data.Tools
{
  public class DocumentStandartMerger
  {
    public static void Merge(IDataSource dataSource)
    {
      if (dataSource == null)
        return;

      foreach (IDataTypedSource tableItem in dataSource.DataTypedSources)
      {
        IDataFieldPrimitive standartField = null;
        IDataFieldPrimitive normDocField = null;
        // If several fields share a matching Text, the last one seen wins.
        foreach (IDataFieldPrimitive fieldPrim in tableItem.DataType.DataFieldsPrimitive)
        {
          if (fieldPrim.Text == "Нормативный документ")
            normDocField = fieldPrim;
          else if (fieldPrim.Text == "Стандарт")
            standartField = fieldPrim;   
        }
        if (standartField != null && normDocField != null)
        {
          foreach (IDataObject item in tableItem.DataObjects)
          {
            string standartStr = standartField.GetValue(item) as string;
            string normdocStr = normDocField.GetValue(item) as string;
            
            // Rows with an empty second field are left untouched, so running the merge twice adds
            // nothing.
            if (!string.IsNullOrEmpty(standartStr))
            {
              if (string.IsNullOrEmpty(normdocStr))
              {
                normDocField.SetValue(item, standartStr);
              }
              else
              {
                // An existing value is kept with the moved text appended: "A" and "B" give "A, B".
                normDocField.SetValue(item, string.Format("{0}, {1}", normdocStr, standartStr));
              }

              standartField.SetValue(item, "");
            }

          }
        }
      }
    }
  }
}
