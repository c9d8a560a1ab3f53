// Stand-in for the CAD core: the command table, the object context menu being built, the context-menu handlers
// and the event reactors. The program that plays the CAD system runs commands by name and asks for menus here.
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    /// <summary>One item of the object context menu, under the pop-up menus open when it was added.</summary>
    public sealed class CadMenuItem
    {
        public string Command;
        public string Text;
        public int Index;
        public bool Checked;
        public string Popup;
        public bool IsSeparator { get { return Command == null; } }
        public override string ToString() { return IsSeparator ? "----" : (Popup == null ? "" : Popup + " > ") + Text + " (" + Command + ")"; }
    }

    public sealed partial class CommandRegisterService : IAcadCommandRegisterService
    {
        private readonly Dictionary<string, AcadCommandRecord> _commands = new Dictionary<string, AcadCommandRecord>(StringComparer.OrdinalIgnoreCase);
        private readonly List<CadMenuItem> _menu = new List<CadMenuItem>();
        private readonly Stack<string> _popups = new Stack<string>();

        /// <summary>The commands registered, in the order of their names.</summary>
        public IList<AcadCommandRecord> Registered { get { return _commands.Values.OrderBy(c => c.CmdName).ToList(); } }

        /// <summary>The object context menu as the plug-in last built it.</summary>
        public IList<CadMenuItem> ContextMenu { get { return _menu.ToList(); } }

        public string PropertyCommandName { get; private set; }
        public bool ModelSpace { get; set; } = true;
        public bool SessionTerminated { get; private set; }

        /// <summary>Runs the registered command of this name.</summary>
        public void Run(string cmdName)
        {
            AcadCommandRecord record;
            if (!_commands.TryGetValue(cmdName, out record))
                throw new InvalidOperationException("Unknown command: " + cmdName);
            record.CmdExecute();
        }

        int IAcadCommandRegisterService.registerCommand(string cmdGroupName, string cmdName, AcadCommandDelegate cmdExecute, AcadCommandTypeEnum cmdType)
        {
            if (_commands.ContainsKey(cmdName))
                return 0;
            _commands.Add(cmdName, new AcadCommandRecord(cmdGroupName, cmdName, cmdExecute, cmdType));
            return 1;
        }

        int IAcadCommandRegisterService.unregisterGroup(string cmdGroupName)
        {
            foreach (var name in _commands.Values.Where(c => c.CmdClassName == cmdGroupName).Select(c => c.CmdName).ToList())
                _commands.Remove(name);
            return 1;
        }

        void IAcadCommandRegisterService.setPropCommandName(string cmdName) { PropertyCommandName = cmdName; }
        void IAcadCommandRegisterService.sendStringToExecute(string cmdName) { Run(cmdName.Trim()); }
        // The stand-in shows no view: there is nothing to zoom.
        void IAcadCommandRegisterService.zoomAll() { }
        bool IAcadCommandRegisterService.isModalSpace() { return ModelSpace; }
        void IAcadCommandRegisterService.objCMenu_Clear() { _menu.Clear(); _popups.Clear(); }

        void IAcadCommandRegisterService.objCMenu_AddMenuItem(string command, string text, int index, bool checkState, AcadCommandTypeEnum cmdType)
        {
            ((IAcadCommandRegisterService)this).objCMenu_AddMenuItem(command, text, index, checkState);
        }

        void IAcadCommandRegisterService.objCMenu_AddMenuItem(string command, string text, int index, bool checkState)
        {
            _menu.Add(new CadMenuItem { Command = command, Text = text, Index = index, Checked = checkState, Popup = _popups.Count == 0 ? null : string.Join(" > ", _popups.Reverse()) });
        }

        void IAcadCommandRegisterService.objCMenu_AddMenuItem(string command, string text, int index)
        {
            ((IAcadCommandRegisterService)this).objCMenu_AddMenuItem(command, text, index, false);
        }

        void IAcadCommandRegisterService.objCMenu_StartPopupMenu(string text) { _popups.Push(text); }
        void IAcadCommandRegisterService.objCMenu_EndPopupMenu() { _popups.Pop(); }
        void IAcadCommandRegisterService.objCMenu_AddSeparator() { _menu.Add(new CadMenuItem()); }
        void IAcadCommandRegisterService.terminateSession() { SessionTerminated = true; }

        AcadCommandRecord IAcadCommandRegisterService.getCommandRecord(string cmdName)
        {
            AcadCommandRecord record;
            return _commands.TryGetValue(cmdName, out record) ? record : null;
        }
    }

    public sealed partial class HandlerService : IAcadHandlerService
    {
        private readonly List<IAcadMnuHandler> _handlers = new List<IAcadMnuHandler>();
        private CommandRegisterService _commands;

        internal HandlerService(CommandRegisterService commands) { _commands = commands; }

        public IList<IAcadMnuHandler> Handlers { get { return _handlers.ToList(); } }

        void IAcadHandlerService.registerMnuHandler(IAcadMnuHandler pHandler)
        {
            if (!_handlers.Contains(pHandler))
                _handlers.Add(pHandler);
        }

        /// <summary>A right click on objects of this type: the handlers build the menu; null when none does.</summary>
        public IList<CadMenuItem> ShowContextMenu(WiseObjectType objType, params GlobalId[] objIds)
        {
            ((IAcadCommandRegisterService)_commands).objCMenu_Clear();
            bool built = false;
            foreach (var handler in _handlers)
                built |= handler.getContextMenu(objType, objIds);
            return built ? _commands.ContextMenu : null;
        }

        /// <summary>A context-menu item picked: the handler that owns the command runs it; false when none does.</summary>
        public bool RunContextCommand(WiseObjectType objType, string cmdName, params GlobalId[] objIds)
        {
            var handler = _handlers.FirstOrDefault(h => h.isCommandHanlder(objType, cmdName, objIds));
            if (handler == null)
                return false;
            handler.executeCommand(objType, cmdName, objIds);
            return true;
        }
    }

    /// <summary>The event reactors: each host event goes to every reactor; the first failure is answered.</summary>
    public sealed partial class EventReactorMgrService : IEventReactorMgr
    {
        private readonly List<IEventReactor> _reactors = new List<IEventReactor>();

        public IList<IEventReactor> Reactors { get { return _reactors.ToList(); } }

        ErrCode IEventReactorMgr.AddReactor(IEventReactor evReactor)
        {
            if (_reactors.Contains(evReactor))
                return ErrCode.eAlreadyExist;
            _reactors.Add(evReactor);
            return ErrCode.sOK;
        }

        private ErrCode All(Func<IEventReactor, ErrCode> call)
        {
            ErrCode result = ErrCode.sOK;
            foreach (var reactor in _reactors.ToList())
            {
                ErrCode code = call(reactor);
                if (result == ErrCode.sOK)
                    result = code;
            }
            return result;
        }

        ErrCode IEventReactor.objectMoved(GlobalId[] objIds) { return All(r => r.objectMoved(objIds)); }
        ErrCode IEventReactor.woCopied(GlobalId[] objIds) { return All(r => r.woCopied(objIds)); }
        ErrCode IEventReactor.woErased(GlobalId[] objIds, bool[] eraseFlags) { return All(r => r.woErased(objIds, eraseFlags)); }
        bool IEventReactor.canLineSplit(GlobalId lnId) { return _reactors.All(r => r.canLineSplit(lnId)); }
        ErrCode IEventReactor.lineSplited(GlobalId fPart, GlobalId sPart, GlobalId oldId) { return All(r => r.lineSplited(fPart, sPart, oldId)); }
        bool IEventReactor.canUnite(GlobalId fLnId, GlobalId sLnId, int fCpInd, int sCpInd) { return _reactors.All(r => r.canUnite(fLnId, sLnId, fCpInd, sCpInd)); }
        ErrCode IEventReactor.lineUnited(GlobalId newId, GlobalId fLnId, GlobalId sLnId) { return All(r => r.lineUnited(newId, fLnId, sLnId)); }
        bool IEventReactor.shouldRotateUgo(GlobalId ObjId) { return _reactors.All(r => r.shouldRotateUgo(ObjId)); }
        ErrCode IEventReactor.executeCommand(WiseObjectType woType, string cmdName, GlobalId[] objIds) { return All(r => r.executeCommand(woType, cmdName, objIds)); }
        ErrCode IEventReactor.undoEnded() { return All(r => r.undoEnded()); }
    }
}
