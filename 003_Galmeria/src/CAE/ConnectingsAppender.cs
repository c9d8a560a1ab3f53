/*
 * Adds a context-menu item to CAD objects that are both AcadObject and IPortMaster, and registers
 * ConnectingMaster as its command handler.
 */
using Galmeria.Acad;

namespace Galmeria.CAE
	{
	public class ConnectingsAppender
		{
		/// <summary>
		/// Must be assigned before registration, because its current value is passed into the
		/// AcadMnuCommand.
		/// </summary>
		public static AcadMnuCommandDelegate ConnectingMaster;

		public static void AppendMnuCommands(object obj)
			{
			AcadObject acadObject = obj as AcadObject;
			IPortMaster portMaster = obj as IPortMaster;

			if (acadObject == null || portMaster == null)
				{
				return;
				}

			IAcadCommandRegisterService acadCommandRegistarService = ToolwareModule.AcadServices.Commands;

			acadCommandRegistarService.objCMenu_AddMenuItem("CONNECTIGS_MASTER", "Мастер подключения", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);

			// The menu item is added on every call, but the handler is registered only when none
			// exists yet for this command name.
			if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "CONNECTIGS_MASTER", null))
				{
				ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("CONNECTIGS_MASTER", ConnectingMaster));
				}
			}

		}
	}
