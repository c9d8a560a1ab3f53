/*
 * Gathers what one Revit command run works with into platform wrappers. The constructor builds the
 * document, UI document, application and a selection helper once from ExternalCommandData, and
 * stores the services passed in.
 */
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class CommandData : ICommandData
    {
        public CommandData(ExternalCommandData revitCommandData, IRevitServices revitServices)
        {
            Guard.ThrowIf.Argument.IsNull(revitCommandData, nameof(revitCommandData));
            Guard.ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));

            Document = new RevitDocument(revitCommandData.Document());
            // Picker gets the same RevitDocument object stored in Document on the line above, so
            // this line must stay after it. The cast cannot fail because Document was just set to
            // a RevitDocument.
            Picker = new Selection(revitCommandData.UIDocument().Selection, (RevitDocument) Document);
            Application = new RevitApplication(revitCommandData.Application());
            UIDocument = new RevitUIDocument(revitCommandData.UIDocument());
            RevitServices = revitServices;
        }

        public IRevitUIDocument UIDocument { get; }
        public IRevitDocument Document { get; }
        public IRevitApplication Application { get; }
        public ISelection Picker { get; }
        public IRevitServices RevitServices { get; }
    }
}
