/*
 * Declares command registration by group, a context menu built item by item, and session helpers.
 */
using Galmeria.Utils;

namespace Galmeria.Acad
{
	public interface IAcadCommandRegisterService
	{
        int registerCommand(string cmdGroupName, string cmdName, AcadCommandDelegate cmdExecute,
                            AcadCommandTypeEnum cmdType);

		/// <summary>
		/// Removal works per group name, not per single command.
		/// </summary>
		int unregisterGroup(string cmdGroupName);
		void setPropCommandName(string cmdName);
		void sendStringToExecute(string cmdName);
		void zoomAll();
		bool isModalSpace();
		void objCMenu_Clear();
        /// <summary>
        /// The three overloads drop trailing arguments: five adds cmdType, four adds checkState,
        /// and three takes only command, text and index.
        /// </summary>
        void objCMenu_AddMenuItem(string command, string text, int index, bool checkState, AcadCommandTypeEnum cmdType);
		void objCMenu_AddMenuItem(string command, string text, int index, bool checkState);
		void objCMenu_AddMenuItem(string command, string text, int index);
		void objCMenu_StartPopupMenu(string text);
		void objCMenu_EndPopupMenu();
		void objCMenu_AddSeparator();
		void terminateSession();
        AcadCommandRecord getCommandRecord(string cmdName);
    }

}
