/*
 * Declares a menu handler whose isCommandHanlder, executeCommand and getContextMenu all take the
 * same object type and id array, and a service through which such handlers are registered.
 */
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IAcadMnuHandler
    {
        bool isCommandHanlder(WiseObjectType objType, string cmdName, GlobalId[] objIds);
        void executeCommand(WiseObjectType objType, string cmdName, GlobalId[] objIds);
        bool getContextMenu(WiseObjectType objType, GlobalId[] objIds);
        string selectUgoView();
    }

    public interface IAcadHandlerService
    {
        void registerMnuHandler(IAcadMnuHandler pHandler);
    }
}
