/*
 * Adds the power cable routing item to the object context menu and binds it to a handler that
 * starts group building for the single selected device.
 */
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    public class ElWireRouterMnuCommand
    {
        public static void AppendMnuCommand()
        {
            IAcadCommandRegisterService cmdservice = ToolwareModule.AcadServices.Commands;
            const string localName = "Прокладка кабеля электропитания";
            const string globalName = "EL_WIRE_ROUTER";
            cmdservice.objCMenu_AddMenuItem(globalName, localName, ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);
            // The handler is registered only when none is yet bound to this command name, so
            // repeated calls do not register it twice.
            if (!((IAcadMnuHandler)ToolwareModule.MnuCommandHandler).isCommandHanlder(WiseObjectType.WO_UNKNOWN, globalName, null))
            {
                ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand(globalName, OnWireRoute));
            }
        }
        
        private static void OnWireRoute(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            // Any selection other than exactly one object is ignored.
            if (objIds.Length != 1)
            {
                return;
            }
            // Устанавливем устройство и запускаем пересчет схемы
            ScsWireCommonModule.GroupBuilder.SelectedDeviceId = objIds[0];
            ScsWireCommonModule.GroupBuilder.GroubBuildCommand();
        }

    }
}
