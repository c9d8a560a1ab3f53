/*
 * Opens the studio's help file with the shell's "open" verb, so the program the system associates
 * with that file shows it. A Win32Exception from the launch is logged instead of being passed on.
 */
using Galmeria.Studio.Utils;
using System.ComponentModel;
using System.Diagnostics;

namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Core;

    public class ShowHelpIndexCommand : StudioCommand, ICommand
    {
        public override void Do()
        {
            var info = new ProcessStartInfo
            {
                UseShellExecute = true,
                Verb = "open",
                FileName = Studio.Instance.HelpFile
            };

            // A missing file or a missing file association surfaces here as a Win32Exception.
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
