/*
 * Runs an update check once studio startup ends: activate subscribes AutoUpdate to
 * Startup.StartEnded, and AutoUpdate calls Updater.CheckUpdates(true).
 */
using System;
using Galmeria.ModuleBase;
using Galmeria.Studio.Core;
using static GalvaRio.Utils;

namespace Galmeria.CAE
{
    public class UpdatesService : CwComponent
    {
        public override int activate()
        {
            Startup.StartEnded += AutoUpdate;
            return 1;
        }

        public void AutoUpdate(Object obj, EventArgs eventArgs)
        {
            Updater.CheckUpdates(true);
        }
    }
}
