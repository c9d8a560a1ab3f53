namespace Galmeria.SCS
{
	using Galmeria.Acad;

	public static class ShellShemaMenuAppender
	{
		/// <summary>
		/// Функция для при выборе - создать схему шкафа с объектом
		/// </summary>
		public static AcadMnuCommandDelegate CreateShellSchemaFunction;
		/// <summary>
		/// Добавление комманд в меню
		/// </summary>
		public static void AppendMnuCommands()
		{
			var commands = ToolwareModule.AcadServices.Commands;
			commands.objCMenu_AddMenuItem("ShellSchemaCreate", "Создать схему", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false, AcadCommandTypeEnum.CMD_SESSION);
			// The handler is registered only once, so repeated calls only add the menu item again.
			if(!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN,"ShellSchemaCreate"))
				ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("ShellSchemaCreate", CreateShellSchemaFunction));
		}
	}
}
