/*
 * Adapts a platform ICommand to Revit's IExternalCommand. Execute opens a transaction, wraps the
 * Revit data and the services in CommandData, invokes the inner command, commits, and maps the
 * result through ResultConverter. Any exception thrown inside the try goes to the IBugSender
 * service and Failed is returned. Leaving the using block without Commit disposes the started
 * transaction, which rolls its changes back. Subclasses supply Configuration and may override
 * Execute.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public abstract class GalmeriaRevitCommand : IGalmeriaRevitCommand, IExternalCommand
    {
        protected GalmeriaRevitCommand(ICommand innerCommand, IRevitServices revitServices)
        {
            Guard.ThrowIf.Argument.IsNull(innerCommand, nameof(innerCommand));
            Guard.ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));

            InnerCommand = innerCommand;
            RevitServices = revitServices;
        }

        public abstract CommandConfiguration Configuration { get; }

        public virtual Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // A null command text is replaced by the command type name, since the transaction
                // takes its name from the command text and needs a non-empty name.
                using (var transaction = new Transaction(commandData.Document(), InnerCommand.Text ?? GetType().Name))
                {
                    transaction.Start();

                    var data = new CommandData(commandData, RevitServices);

                    var result = InnerCommand.Invoke(data);

                    // Commit runs for every result the inner command returns, so its changes are
                    // kept even when that result is not a success.
                    transaction.Commit();

                    return ResultConverter.Convert(result);
                }
            }
            catch (Exception exception)
            {
                RevitServices.GetService<IBugSender>()
                    .SendBug(exception, false);

                return Result.Failed;
            }
        }

        public ICommand InnerCommand { get; }

        protected IRevitServices RevitServices { get; }
    }
}
