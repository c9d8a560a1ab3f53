/*
 * Declares a delegate that returns a data object, a contract for an editing control built on a
 * property grid with read-only and description toggles, and a provider that exposes such a
 * control.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;

namespace Galmeria.Data.Forms
{
    public delegate IDataObject DataObjectSelector();

    public interface IDbPropertyCustomControl
    {
        bool IsReadOnly { get; set; }
        IPropertyGridControl PropertyGrid { get; }
        bool ShowDescription { get; set; }
        void SelectObject( IItemObject itemObject );
        event EventHandler PropertyChanged;
    }

    public interface IDbPropertyCustomControlProvider
    {
        IDbPropertyCustomControl DbPropertyCustomControl { get; }
    }
}
