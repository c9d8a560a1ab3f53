/*
 * Builds the CAD host's right-click menu for a selected object kind through the host's command
 * register service, after initialize registers the class as the menu provider. Each handled kind
 * clears the menu and adds fixed items with ids from 40000 to 40022. The contour kind instead
 * takes ids from a counter that is reset to 40100 on every build. When exactly one object is
 * selected, the object itself may add common items and a service submenu. AcadMnuCommand pairs a
 * command name with a delegate.
 */
using System;
using Galmeria.Kit;
using Galmeria.Studio.Utils;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.Acad
{
    public class CadContextMenuProvider : ModuleBase.CwComponent, IContextMnuProvider
    {
        /// <summary>
        /// Counter for ids handed out at run time; it starts above the highest fixed id, 40022, so
        /// the two ranges stay apart.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private int _cmdIndex = 40100;
        
        public override int initialize()
        {
            ToolwareModule.MnuCommandHandler.MnuContextProvider = this;
            PropertyCommandText = "Свойства CW";
            return base.initialize();
        }

        public string PropertyCommandText { get; set; }

        /// <summary>
        /// Pre-increments, so the first call after a reset to 40100 returns 40101 and the second
        /// returns 40102.
        /// </summary>
        public int GetNewCmdIndex()
        {
            _cmdIndex++;
            return _cmdIndex;
        }

        /// <summary>
        /// Returns false and leaves the menu as it was for an unhandled kind. Otherwise it returns
        /// true, even when adding object-specific items fails, because those failures are only
        /// logged. objIds must not be null for handled kinds, since its Length is read.
        /// </summary>
        public bool GetContextMenu(WiseObjectType objType, GlobalId[] objIds)
        {
            // Reset on every build, so the contour items always get 40101 and 40102 whatever menu
            // was built before.
            _cmdIndex = 40100;
            int vMenuCmdIndex;
            int hMenuCmdIndex;
            IAcadCommandRegisterService cmReg = ToolwareModule.AcadServices.Commands;
            switch (objType)
            {
                case WiseObjectType.WO_ELEMENT:
                    cmReg.objCMenu_Clear();
                    cmReg.objCMenu_AddMenuItem("CW_PROPERTIES", PropertyCommandText, 40000);
                    cmReg.objCMenu_AddMenuItem("CW_ATTRIBUTE", "Атрибут", 40001);
                    cmReg.objCMenu_AddMenuItem("CW_NOTE", "Выноска", 40002);
                    cmReg.objCMenu_AddMenuItem("CW_SPEC_NOTE", "Спец. Выноска", 40003);
                    cmReg.objCMenu_StartPopupMenu("Повернуть");
                    cmReg.objCMenu_AddMenuItem("CW_ROT_LEFT", "Влево (-90)", 40004);
                    cmReg.objCMenu_AddMenuItem("CW_ROT_RIGHT", "Вправо (+90)", 40005);
                    cmReg.objCMenu_AddMenuItem("CW_ROT_180", "Перевернуть (180)", 40006);
                    cmReg.objCMenu_AddMenuItem("CW_ROTATE", "Повернуть на угол…", 40007);
                    cmReg.objCMenu_AddSeparator();
                    cmReg.objCMenu_AddMenuItem("CW_MIRROR_X", "Отразить сверху вниз", 40021);//Зеркалирование Устройства вдоль Х или Y
                    cmReg.objCMenu_AddMenuItem("CW_MIRROR_Y", "Отразить слева на право", 40022);
                    cmReg.objCMenu_AddSeparator();
                    cmReg.objCMenu_AddMenuItem("CW_ROTATE_Z", "Повернуть: Вокруг оси Z", 40008);
                    cmReg.objCMenu_AddMenuItem("CW_ROTATE_X", "Повернуть: Вокруг оси X", 40009);
                    cmReg.objCMenu_AddMenuItem("CW_ROTATE_Y", "Повернуть: Вокруг оси Y", 40010);
                    cmReg.objCMenu_EndPopupMenu();
                    break;
                case WiseObjectType.WO_CONNECTOR:
                    cmReg.objCMenu_Clear();
                    cmReg.objCMenu_AddMenuItem("CW_INS_VERTEX", "Вставить вершину", 40011);
                    cmReg.objCMenu_AddMenuItem("CW_REM_VERTEX", "Удалить вершину", 40012);
                    cmReg.objCMenu_AddMenuItem("CW_BREAK_CONN", "Разбить линию", 40013);
                    cmReg.objCMenu_AddSeparator();
                    cmReg.objCMenu_AddMenuItem("CW_PROPERTIES", PropertyCommandText, 40000);
                    cmReg.objCMenu_AddMenuItem("CW_NOTE", "Выноска", 40002);
                    cmReg.objCMenu_AddMenuItem("CW_SPEC_NOTE", "Спец. Выноска", 40003);
                    break;
                case WiseObjectType.ControlDevice:
                    cmReg.objCMenu_Clear();
                    cmReg.objCMenu_AddMenuItem("CW_PROPERTIES", PropertyCommandText, 40000);
                    cmReg.objCMenu_StartPopupMenu("Поворот");
                    cmReg.objCMenu_AddMenuItem("CW_ROT_LEFT", "Влево (-90)", 40004);
                    cmReg.objCMenu_AddMenuItem("CW_ROT_RIGHT", "Вправо (+90)", 40005);
                    cmReg.objCMenu_AddMenuItem("CW_ROT_180", "Перевернуть (180)", 40006);
                    cmReg.objCMenu_AddMenuItem("CW_ROTATE", "Повернуть на угол…", 40007);
                    cmReg.objCMenu_EndPopupMenu();
                    break;
                case WiseObjectType.WO_COMPLEX:
                    cmReg.objCMenu_Clear();
                    cmReg.objCMenu_AddMenuItem("CW_PROPERTIES", PropertyCommandText, 40000);
                    // A single complex adds its own items; any other count, including zero, gets
                    // the fixed note, element and rotate entries.
                    if (objIds.Length == 1)
                    {
                        try
                        {
                            // The complex is opened from a fresh net; if the id resolves to
                            // something that is not an AcadComplex, only the properties item
                            // remains.
                            var cplx = AcadNet.NewNet().OpenObject(objIds[0]) as AcadComplex;
                            if (cplx != null)
                                cplx.GetContextMenu();
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.Log(ex, objType.ToString());
                        }
                    }
                    else
                    {
                        cmReg.objCMenu_AddMenuItem("CW_NOTE", "Выноска", 40002);
                        cmReg.objCMenu_AddMenuItem("CW_SPEC_NOTE", "Спец. Выноска", 40003);
                        cmReg.objCMenu_AddMenuItem("CW_PROP_ELEM", "Свойства элемента", 40014);
                        cmReg.objCMenu_AddMenuItem("CW_NOTE_ELEM", "Выноска элемента", 40015);
                        cmReg.objCMenu_AddMenuItem("CW_SPEC_NOTE_ELEM", "Спец. выноска элемента", 40016);
                        cmReg.objCMenu_StartPopupMenu("Повернуть");
                        cmReg.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Z", "Комплекс: Вокруг оси Z", 40018);
                        cmReg.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_X", "Комплекс: Вокруг оси X", 40019);
                        cmReg.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Y", "Комплекс: Вокруг оси Y", 40020);
                        cmReg.objCMenu_EndPopupMenu();
                    }
                    break;
                case WiseObjectType.WO_CONTOUR:
                    cmReg.objCMenu_Clear();
                    cmReg.objCMenu_AddMenuItem("CW_PROPERTIES", PropertyCommandText, 40000);
                    // Two ids drawn in order: after the reset they are 40101 for inserting and
                    // 40102 for removing a vertex.
                    vMenuCmdIndex = GetNewCmdIndex();
                    hMenuCmdIndex = GetNewCmdIndex();
                    cmReg.objCMenu_AddMenuItem("CW_ADD_VERTEX_TO_COUNTOR", "Вставить вершину", vMenuCmdIndex);
                    cmReg.objCMenu_AddMenuItem("CW_REM_VERTEX_TO_COUNTOR", "Удалить вершину", hMenuCmdIndex);
                    break;

                default: return false;
            }

            // Object-supplied items are added only for a single selection; a multi-selection keeps
            // just the fixed items.
            if (objIds.Length != 1)
                return true;

            try
            {
                // The selected object is opened from a fresh net; an object that does not
                // implement the provider interface adds nothing.
                var iface = AcadNet.NewNet().OpenObject(objIds[0]) as IObjectContextMnuCommandProvider;
                if (iface == null) return true;
                // common commands
                iface.AppendMnuCommands(ContextMnuCommandType.COMMON);
                // submenu "Service"
                cmReg.objCMenu_StartPopupMenu("Сервис");
                iface.AppendMnuCommands(ContextMnuCommandType.SERVICE);
                cmReg.objCMenu_EndPopupMenu();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, objType.ToString());
            }
            return true;
        }
    }

    /// <summary>
    /// Plain holder that pairs a command name with the delegate to run for it; both stay settable
    /// after construction.
    /// </summary>
    public class AcadMnuCommand
    {
        private string _commandName;
        private AcadMnuCommandDelegate _commandMethod;

        public AcadMnuCommand(string commandName, AcadMnuCommandDelegate commandMethod)
        {
            CommandName = commandName;
            CommandMethod = commandMethod;
        }

        public string CommandName
        {
            get { return _commandName; }
            set { _commandName = value; }
        }

        public AcadMnuCommandDelegate CommandMethod
        {
            get { return _commandMethod; }
            set { _commandMethod = value; }
        }
    }
}
