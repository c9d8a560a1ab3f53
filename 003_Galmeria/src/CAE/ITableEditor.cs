/*
 * Contract for editing AcadTableData tables. It creates and deletes tables, and a selected table
 * is chosen from the table list. Rows are added, deleted or inserted, with a settable SelectedRow
 * index.
 */
using System.Collections.Generic;
using Galmeria.Studio;

namespace Galmeria.CAE
{
    public interface ITableEditor
    {
        AcadTableData CreateNewTable();
        void DeleteTable();
        AcadTableData SelectedTable { get; set; }
        List<AcadTableData> TableList { get; }
        void AddRow();
        void DeleteRow();
        void InsertRow();
        int SelectedRow { get; set; }        
    }
}
