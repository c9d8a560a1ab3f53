/*
 * Defines an updater with an id, a name, a change priority and extra information; Execute receives
 * the change data.
 */
using System;

namespace Galmeria.RBim.RPlatform.General {
    public interface IRevitUpdater {
        void Execute(IRevitUpdaterData data);
        Guid GetUpdaterId();
        RevitChangePriority GetChangePriority();
        string GetUpdaterName();
        string GetAdditionalInformation();
    }
}
