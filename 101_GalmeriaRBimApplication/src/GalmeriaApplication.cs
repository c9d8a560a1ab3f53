/*
 * Builds everything the add-in needs when the host starts it and undoes the updater registration
 * when the host shuts it down. OnStartup creates the application information first, because the
 * bug sender and the ribbon panel's name both read it. It then fills the static Services that the
 * command classes use, adds one button, and registers the updater with a trigger on element
 * changes. OnShutdown unregisters the updater by the id kept from start-up.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galmeria.RBim.AddIn.Commands;
using Galmeria.RBim.AddIn.Services;
using Galmeria.RBim.AddIn.Updaters;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RBim.AddIn
{
    /// <summary>
    /// The add-in the host loads from the .addin manifest: creates the services, the ribbon panel with the
    /// project-settings button, and registers the model updater.
    /// </summary>
    public sealed class GalmeriaApplication : IExternalApplication
    {
        /// <summary>
        /// Kept from OnStartup so OnShutdown unregisters the same updater; it stays null if
        /// start-up failed before registering, and OnShutdown then skips the call.
        /// </summary>
        private UpdaterId _updaterId;

        /// <summary>
        /// The host creates the command classes by name with no arguments, so they reach the services here.
        /// </summary>
        public static IRevitServices Services { get; private set; }

        public static IApplicationInformation ApplicationInformation { get; private set; }

        public Result OnStartup(UIControlledApplication application)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));

            ApplicationInformation = new ApplicationInformation(application.ControlledApplication.VersionNumber,
                application.ActiveAddInId.GetGUID());
            // Each interface can be added only once: RevitServices.Add throws on a second
            // registration of the same type.
            Services = new RevitServices()
                .Add<IBugSender>(new BugSender(ApplicationInformation))
                .Add<IRevitLicenseChecker>(new RevitLicenseChecker());

            var panel = application.CreateRibbonPanel(ApplicationInformation.ProductName);
            AddButton(panel, new ShowProjectSettingsRevitCommand());

            // The updater is given Services, so it is built only after they exist.
            var updater = new RevitUpdater(new ModelChangeLogUpdater(), application.ActiveAddInId, Services);
            _updaterId = updater.GetUpdaterId();
            UpdaterRegistry.RegisterUpdater(updater);
            // ElementIsElementTypeFilter(true) is inverted, so the trigger fires on any change to
            // instance elements and not to element types.
            UpdaterRegistry.AddTrigger(_updaterId, new ElementIsElementTypeFilter(true), Element.GetChangeTypeAny());

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            if (_updaterId != null)
                UpdaterRegistry.UnregisterUpdater(_updaterId);

            return Result.Succeeded;
        }

        private static void AddButton(RibbonPanel panel, IGalmeriaRevitCommand command)
        {
            var innerCommand = command.InnerCommand;
            var configuration = command.Configuration;
            // The host loads the command by this assembly's path and the class's full name, so the
            // instance passed in is used only to read its texts and configuration.
            var buttonData = new PushButtonData(innerCommand.Name, innerCommand.Text.FormatTextForPanel(),
                Assembly.GetExecutingAssembly().Location, command.GetType().FullName)
            {
                ToolTip = innerCommand.ToolTip,
                LongDescription = innerCommand.Description,
                AvailabilityClassName = configuration.AvailabilityCheckerType?.FullName
            };
            // HelpUrl is attached as a URL help link only when the configuration asks for it.
            if (configuration.UseHelpDocument)
                buttonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, innerCommand.HelpUrl));

            panel.AddItem(buttonData);
        }
    }
}
