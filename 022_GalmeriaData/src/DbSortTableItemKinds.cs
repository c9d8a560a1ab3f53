using Galmeria.Studio.Properties;

namespace Galmeria.Data
{
    /// <summary>A category of tables in the order table of the databases.</summary>
    [Galmeria.Studio.Reflection.ItemSerializableAttribute(Name = "DbSortTableItemCategory")]
    public class DbSortTableItemCategory : DbSortTableItem
    {
        public DbSortTableItemCategory()
        {
            Image = Platform.Images.Folder;
            OwnExpandFlag = false;
        }

        protected override Studio.Tree.IItem CreateItem()
        {
            return new DbSortTableItemCategory();
        }
    }

    /// <summary>A table (typed source) in the order table of the databases.</summary>
    [Galmeria.Studio.Reflection.ItemSerializableAttribute(Name = "DbSortTableItemTypedSource")]
    public class DbSortTableItemTypedSource : DbSortTableItem
    {
        public DbSortTableItemTypedSource()
        {
            Image = Platform.Images.TableWithOutKey;
            OwnExpandFlag = false;
        }

        protected override Studio.Tree.IItem CreateItem()
        {
            return new DbSortTableItemTypedSource();
        }
    }
}
