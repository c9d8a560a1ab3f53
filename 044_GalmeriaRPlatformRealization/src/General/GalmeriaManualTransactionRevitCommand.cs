/*
 * Command base for commands that handle their own transactions. Execute is overridden so that no
 * Transaction is opened around the inner command, which receives a CommandData built from the
 * Revit data and the services. The result is mapped through ResultConverter. Any exception goes to
 * the IBugSender service and is reported to Revit as Failed, without being rethrown.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public abstract class GalmeriaManualTransactionRevitCommand : GalmeriaRevitCommand
    {
        protected GalmeriaManualTransactionRevitCommand(ICommand innerCommand, IRevitServices revitServices)
            : base(innerCommand, revitServices)
        {
        }

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                var data = new CommandData(commandData, RevitServices);

                var result = InnerCommand.Invoke(data);

                return ResultConverter.Convert(result);
            }
            catch (Exception exception)
            {
                RevitServices.GetService<IBugSender>()
                    .SendBug(exception, false);

                return Result.Failed;
            }
        }
    }
}
