/*
 * Contract for loading defaults into a given column-info table, listing such tables, and saving.
 */
using System.Collections.Generic;
using Galmeria.CAE;

namespace Galmeria.CAE.TableService
{
    public interface ITableServiceWizard
    {
        void LoadDefaultTable(ICaeColumnInfoTable table);
        List<ICaeColumnInfoTable> TableList { get;}
        void Save();
    }
}
