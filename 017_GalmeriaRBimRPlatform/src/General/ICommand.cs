/*
 * Defines a runnable command: Invoke takes an ICommandData context and returns a CommandResult,
 * while the other members carry its Guid and display texts.
 */
using System;

namespace Galmeria.RBim.RPlatform.General {

    public interface ICommand {
        CommandResult Invoke(ICommandData commandData);
        
        Guid Id { get; }
        string Name { get; }
        string Text { get; }
        string ToolTip { get; }
        string Description { get; }
        string HelpUrl { get; }
    }
}
