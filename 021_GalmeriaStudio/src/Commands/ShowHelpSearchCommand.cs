/*
 * Opens the studio help file exactly as ShowHelpIndexCommand does. Nothing here selects a search
 * view.
 */
using Galmeria.Studio.Utils;
using System.ComponentModel;
using System.Diagnostics;

namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Core;

    public class ShowHelpSearchCommand : StudioCommand, ICommand
    {
        public override void Do()
        {
            var info = new ProcessStartInfo
            {
                UseShellExecute = true,
                Verb = "open",
                FileName = Studio.Instance.HelpFile
            };

            // Launch failures are logged and swallowed, so the command fails silently.
            try
            {
                Process.Start(info);
            }
            catch (Win32Exception e)
            {
                ExceptionLogger.Log(e);
            }
        }
    }
}
