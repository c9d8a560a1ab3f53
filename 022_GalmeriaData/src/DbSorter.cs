/*
 * Builds the sort table that Sorter uses for database ordering. A temporary data source is created
 * from the loader's database assembly and set as the root of a DataBaseTreeControl, and the
 * control fills the table.
 */
using Galmeria.Data.Forms.WPF;
using Galmeria.Studio.Forms;

namespace Galmeria.Data
{
  class DbSorter : Sorter<DbSortTableItem>
  {
    protected override DbSortTableItem CreateNewSortTable()
    {
      // Without a loaded database assembly there is nothing to build from, so no table is
      // returned.
      if (DbModule.GlbDbLoader.DbAssembly == null)
        return null;

      var dbSortTableItem = new DbSortTableItem();
      
      IDataSource dSrc = AddIn.DataModel.CreateDataSource(DbModule.GlbDbLoader.DbAssembly);
      dSrc.Text = "Temp";
      dSrc.HideEmptyTable = false;

      var treeControl = new DataBaseTreeControl();
      treeControl.AddRoot(dSrc);
      treeControl.SortTable = null;
      treeControl.BuildSortTable(dbSortTableItem);
      return dbSortTableItem;
    }

  }
}
