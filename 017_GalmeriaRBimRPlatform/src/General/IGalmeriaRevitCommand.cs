/*
 * Wraps an ICommand together with the CommandConfiguration that goes with it.
 */
namespace Galmeria.RBim.RPlatform.General {
    public interface IGalmeriaRevitCommand {
        ICommand InnerCommand { get; }
        CommandConfiguration Configuration { get; }
    }
}
