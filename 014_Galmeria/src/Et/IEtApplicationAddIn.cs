using System.Collections.Generic;
using Galmeria.Studio;
using Galmeria.Acad;

namespace Galmeria.Et
{
    ///<summary>
    ///Расширение модуля: панели инструментов, меню, вкладки
    ///и инициализация диалога {OnShowEtForm()}
    ///</summary>
    public interface IEtApplicationAddIn
    {
        List<IEtToolbar> Toolbars { get; }
        List<IEtMainMenuItem> Menus { get; }
        List<IEtTab> Tabs { get;}

        void OnShowEtForm();
    }

    ///<summary>
    ///Расширение меню модуля
    ///</summary>
    public interface IEtMenu:Studio.Tree.IContextMenuCommandItemCollection
    {
        /// <summary>
        /// Name belongs to the menu itself; the command items come from the inherited collection.
        /// </summary>
        string Name { get; }
    }
}

namespace Galmeria.Et
{
    ///<summary>
    ///Панель инструментов модуля (EtToolbar)
    ///</summary>
    public interface IEtToolbar : IEtMenu
    {
    }

    ///<summary>
    ///Пункт главного меню модуля (EtMainMenuItem)
    ///</summary>
    public interface IEtMainMenuItem : IEtMenu
    {
    }
}
