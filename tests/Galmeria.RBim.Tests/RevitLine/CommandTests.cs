/*
 * Runs GalmeriaRevitCommand around a test ICommand whose body each test sets. Services serves as
 * both the service provider and the bug sender. Execute builds a new document and the external
 * command data that a Revit command receives, then calls the wrapper's Execute. The tests check
 * that the body runs while a transaction is open and that the change is kept afterwards. They also
 * check that an exception is reported as a bug and gives Result.Failed.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace Galmeria.RBim.Tests.RevitLine
{
    public class CommandTests
    {
        private sealed class RenameCommand : ICommand
        {
            public Func<ICommandData, CommandResult> Body { get; set; }
            public CommandResult Invoke(ICommandData commandData) => Body(commandData);
            public Guid Id => Guid.Empty;
            public string Name => "Rename";
            public string Text => "Rename";
            public string ToolTip => null;
            public string Description => null;
            public string HelpUrl => null;
        }

        private sealed class Services : IRevitServices, IBugSender
        {
            public List<Exception> Bugs { get; } = new List<Exception>();
            /// <summary>
            /// Returns this object cast to the requested type, so only interfaces Services
            /// implements, such as IBugSender, can be asked for.
            /// </summary>
            public T GetService<T>() where T : IRevitService => (T)(object)this;
            public void SendBug(Exception exception, bool isCacheBug) => Bugs.Add(exception);
        }

        private sealed class RevitCommand : GalmeriaRevitCommand
        {
            public RevitCommand(ICommand innerCommand, IRevitServices revitServices) : base(innerCommand, revitServices)
            {
            }

            public override CommandConfiguration Configuration => null;
        }

        private static Result Execute(ICommand command, Services services, out Document document)
        {
            document = new Document(new Application());
            var commandData = new ExternalCommandData(new UIApplication(document.Application, new UIDocument(document)));
            var message = string.Empty;
            return new RevitCommand(command, services).Execute(commandData, ref message, new ElementSet());
        }

        [Fact]
        public void CommandRunsInATransactionOnTheActiveDocument()
        {
            var command = new RenameCommand
            {
                Body = data =>
                {
                    data.Document.ProjectInformation.Name = "Renamed";
                    // Returning Failed when the document cannot be modified makes a Succeeded
                    // result prove that a transaction was open while the body ran.
                    return data.Document.IsModifiable ? CommandResult.Succeeded : CommandResult.Failed;
                }
            };

            Assert.Equal(Result.Succeeded, Execute(command, new Services(), out var document));
            Assert.Equal("Renamed", document.ProjectInformation.Name);
            // The rename is kept and the document is no longer modifiable, so the transaction was
            // committed and closed.
            Assert.False(document.IsModifiable);
        }

        [Fact]
        public void AFailingCommandIsReportedAsABugAndFails()
        {
            var services = new Services();
            var command = new RenameCommand { Body = data => throw new InvalidOperationException("broken") };

            // The exception does not escape Execute: it reaches SendBug exactly once and turns
            // into Result.Failed.
            Assert.Equal(Result.Failed, Execute(command, services, out _));
            Assert.Equal("broken", Assert.Single(services.Bugs).Message);
        }
    }
}
