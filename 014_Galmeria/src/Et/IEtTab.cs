/*
 * Defines a module tab with its title and UserControl, the AcadNet it works on, a close event and
 * handler, a delegate for showing objects on the plan, a visibility flag, and a selection that is
 * saved and restored as GlobalId paths. Also declares the room view and dialog result enums.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
    /// <summary>
    /// Вкладка модуля
    /// </summary>
    public interface IEtTab
    {
        /// <summary>
        /// Заголовок вкладки
        /// </summary>
        string Text { get; }
        UserControl Control { get; }
        AcadNet AcadNet { get; set; }
        event EventHandler Close;
        ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }
        void OnTabClose();

        GlobalId[] GetSelectedPath();
        void SetSelectedItemByGlobalIds(GlobalId[] path);
        bool IsVisible { get; set; }
    }

    public enum RoomViewEnum
    {
        Room,
        Device,
        Buildings
    }

    enum EtModelFormDlgRes
    {
        NONE,
        SHOW_OBJECTS
    }

    public delegate void ShowObjectsOnPlanDelegate(IEnumerable<AcadNode> objects);
}
