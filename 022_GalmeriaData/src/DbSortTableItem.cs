/*
 * Tree sort-table node with a fixed image and caption that sets its own expand flag; CreateItem
 * yields a fresh instance of this type.
 */
using Galmeria.Studio.Properties;

namespace Galmeria.Data
{
  [Galmeria.Studio.Reflection.ItemSerializableAttribute(Name = "DbSortTableItem")]
  public class DbSortTableItem : Galmeria.Studio.Forms.SortTableItem
  {
    public DbSortTableItem()
    {
      Image = Platform.Images.StockFileAlbums;
      Text = "База данных";
      OwnExpandFlag = true;
    }
    protected override Studio.Tree.IItem CreateItem()
    {
      return new DbSortTableItem();
    }
  }
}
