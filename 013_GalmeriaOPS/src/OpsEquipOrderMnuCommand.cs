/*
 * Adds the "Задать порядок" item to the object context menu and registers the "CreateEquip"
 * command, but only when the application runs in the Acad environment.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio;

namespace Galmeria.OPS
{
    public class OpsEquipOrderMnuCommand
    {
        /// <summary>
        /// The command takes the value this delegate holds on the first registration; a later
        /// reassignment does not reach a command that is already registered.
        /// </summary>
        public static AcadMnuCommandDelegate CreateOrderFunction;

        public static void AppendChooseEquipCommands()
        {
            if (CaeApplication.ApplicationType != ApplicationTypeEnum.Acad)
                return;

            IAcadCommandRegisterService acadCmdRegSrv = ToolwareModule.AcadServices.Commands;
            acadCmdRegSrv.objCMenu_AddMenuItem("CreateEquip", "Задать порядок",
                                              ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);
            // The menu item is added on every call, but the handler check registers the command
            // just once.
            bool isHandled = ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN,
                                                                               "CreateEquip", null);
            if (!isHandled)
                ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("CreateEquip",
                                                                                       CreateOrderFunction));
        }
    }
}
