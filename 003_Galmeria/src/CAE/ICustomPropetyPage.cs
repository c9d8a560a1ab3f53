/*
 * Contract for a property page bound to a Windows Forms form. It offers boolean action and
 * ownership queries, a show method, and hooks called before and after showing.
 */
using System;
using System.Windows.Forms;

namespace Galmeria.CAE
{
    public interface ICustomPropetyPage
    {
        void SetForm(Form form);
        Boolean DoAction();
        Boolean IsOwnPropertyPage();
        void ShowProprtyPage();
        //events
        void BeforShowPropPage();
        void AfterShowPropPage();
    }
}
