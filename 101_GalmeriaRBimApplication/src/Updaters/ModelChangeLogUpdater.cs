using System;
using System.Diagnostics;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.AddIn.Updaters
{
    /// <summary>
    /// The updater the application registers (wrapped in RevitUpdater, so it runs only with a valid licence):
    /// traces how many elements each change added, modified and deleted.
    /// </summary>
    public sealed class ModelChangeLogUpdater : IRevitUpdater
    {
        public void Execute(IRevitUpdaterData data)
        {
            Trace.TraceInformation("Galmeria: {0} added, {1} modified, {2} deleted.", data.GetAddedElementIds().Count,
                data.GetModifiedElementIds().Count, data.GetDeletedElementIds().Count);
        }

        public Guid GetUpdaterId() => Guid.Parse("6F0D6C4B-2E8A-4B1D-9C3E-5A7B2D9E1F40");

        public RevitChangePriority GetChangePriority() => RevitChangePriority.FreeStandingComponents;

        public string GetUpdaterName() => nameof(ModelChangeLogUpdater);

        public string GetAdditionalInformation() => "Traces the number of changed elements.";
    }
}
