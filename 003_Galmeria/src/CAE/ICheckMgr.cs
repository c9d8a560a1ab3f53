/*
 * Contract for working through a list of CaeBaseCheck items. Methods take a check or an error
 * object to process. Read-only properties expose the list, the selected check, the selected error
 * object and a flag for whether an error object exists.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.CAE
{
    public interface ICheckMgr
    {
        void StartChecking();
        void CheckingSelected(CaeBaseCheck check);
        CaeBaseCheck Selected { get; }
        CaeCheckErrorObj SelectedErrorObj { get; }
        List<CaeBaseCheck> CheckList { get; }
        Boolean IsExistErrorObj { get; }
        void CheckingSelectedObj(CaeCheckErrorObj obj);
    }

}
