/*
 * Sorter whose new sort table is filled by the UgoBase service before it is returned.
 */
using Galmeria.Studio.Forms;

namespace Galmeria.Acad
{
    internal class UgoSorter : Sorter<UgoSortTable>
    {
        protected override UgoSortTable CreateNewSortTable()
        {
            var table = new UgoSortTable();
            ToolwareModule.UgoBase.BuildSortTable(table);
            return table;
        }
    }
}
