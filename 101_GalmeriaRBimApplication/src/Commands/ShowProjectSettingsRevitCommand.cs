using Galmeria.RBim.ProjectSettings.Command;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RBim.AddIn.Commands
{
    /// <summary>
    /// The class the project-settings ribbon button names; runs <see cref="ShowProjectSettingsCommand" /> in one transaction.
    /// </summary>
    public sealed class ShowProjectSettingsRevitCommand : GalmeriaRevitCommand
    {
        public ShowProjectSettingsRevitCommand() : base(new ShowProjectSettingsCommand(), GalmeriaApplication.Services)
        {
        }

        public override CommandConfiguration Configuration { get; } = new CommandConfiguration { EnabledImages = false };
    }
}
