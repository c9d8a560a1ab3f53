/*
 * Bundles the context passed to ICommand.Invoke: the UI document, the document, the application,
 * the element picker and the services.
 */
namespace Galmeria.RBim.RPlatform.General {
    public interface ICommandData {
        IRevitUIDocument UIDocument { get; }
        IRevitDocument Document { get; }
        IRevitApplication Application { get; }
        ISelection Picker { get; }
        Application.IRevitServices RevitServices { get; }
    }
}
