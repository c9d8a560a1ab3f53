// Studio SDK: command execution.
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Studio.Core;
using Galmeria.Studio.Core.Events;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.Commands
{
    /// <summary>A command on the active document (Copy, Paste, Print ...).</summary>
    public abstract class DocumentCommand : ICommand
    {
        public virtual object Target { get; set; }

        public virtual bool Supported
        {
            get { return true; }
        }

        public virtual bool Enabled
        {
            get { return Target is IDocument; }
        }

        public abstract void Do();
    }

    /// <summary>
    /// Runs commands: a command that is not Supported or not Enabled is skipped; the others run (commands may run
    /// others) and are kept in Commands. Events, when given, hear before and after each one.
    /// </summary>
    public class CommandProcessor
    {
        private readonly CommandHistory _commands = new CommandHistory();
        private int _depth;

        public CommandEvents Events { get; set; }

        public bool IsBusy
        {
            get { return _depth > 0; }
        }

        public ICommands Commands
        {
            get { return _commands; }
        }

        public void ExecuteCommand(ICommand command)
        {
            if (command == null || !command.Supported || !command.Enabled)
                return;
            _depth++;
            try
            {
                if (Events != null) Events.RaiseBeforeExecute(command);
                command.Do();
                _commands.Add(command);
                if (Events != null) Events.RaiseAfterExecute(command);
            }
            finally
            {
                _depth--;
            }
        }

        private class CommandHistory : ICommands
        {
            private readonly List<ICommand> _list = new List<ICommand>();

            public ICommand this[int index] { get { return _list[index]; } }
            public int Count { get { return _list.Count; } }
            public void Add(ICommand command) { _list.Add(command); }
            public void Remove(ICommand command) { _list.Remove(command); }
            public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
        }
    }
}
