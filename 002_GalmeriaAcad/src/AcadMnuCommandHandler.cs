using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.Acad
{
    /// <summary>
    /// The host's context-menu handler: the host asks it to build the menu of the selected objects
    /// (through MnuContextProvider) and hands it the command picked, which runs the registered
    /// AcadMnuCommand of that name.
    /// </summary>
    public class AcadMnuCommandHandler : CwComponent, IAcadMnuHandler
    {
        [NotCheckedFieldOrPropCwComponent]
        private readonly Dictionary<string, AcadMnuCommand> _commands = new Dictionary<string, AcadMnuCommand>();

        /// <summary>
        /// Builds the object context menu; CadContextMenuProvider sets itself here on initialize.
        /// </summary>
        public IContextMnuProvider MnuContextProvider { get; set; }

        public override int initialize()
        {
            ToolwareModule.AcadServices.HandlerService.registerMnuHandler(this);
            return base.initialize();
        }

        /// <summary>
        /// A command registered twice under one name keeps the later delegate.
        /// </summary>
        public void registerMnuCommand(AcadMnuCommand command)
        {
            _commands[command.CommandName] = command;
        }

        public bool isCommandHanlder(WiseObjectType objType, string cmdName)
        {
            return isCommandHanlder(objType, cmdName, null);
        }

        public bool isCommandHanlder(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            return cmdName != null && _commands.ContainsKey(cmdName);
        }

        public void executeCommand(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            AcadMnuCommand command;
            if (!_commands.TryGetValue(cmdName, out command))
                throw new ArgumentException("No context menu command " + cmdName);
            if (command.CommandMethod != null)
                command.CommandMethod(objType, cmdName, objIds);
        }

        public bool getContextMenu(WiseObjectType objType, GlobalId[] objIds)
        {
            return MnuContextProvider != null && MnuContextProvider.GetContextMenu(objType, objIds);
        }

        public string selectUgoView()
        {
            return ToolwareModule.UgoBase.selectUgoView();
        }
    }
}
