using System;
using System.IO;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.Resources;

namespace Galmeria.RBim.AddIn.Services
{
    /// <summary>
    /// Keeps each reported error in Bugs.log in the application data folder; an error from a command
    /// (not a cached one from an updater) is also shown to the user.
    /// </summary>
    public sealed class BugSender : IBugSender
    {
        private readonly IApplicationInformation _applicationInformation;

        public BugSender(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            _applicationInformation = applicationInformation;
        }

        public void SendBug(Exception exception, bool isCacheBug)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));

            Directory.CreateDirectory(_applicationInformation.AppDataFolder);
            File.AppendAllText(Path.Combine(_applicationInformation.AppDataFolder, "Bugs.log"),
                $"{DateTime.Now:s} {_applicationInformation.ProductName} {_applicationInformation.Version}{Environment.NewLine}{exception}{Environment.NewLine}");

            if (!isCacheBug)
                TaskDialog.Show(Strings.Ошибка, exception.Message);
        }
    }
}
