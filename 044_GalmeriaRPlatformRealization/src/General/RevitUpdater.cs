/*
 * Adapts a platform IRevitUpdater to Revit's IUpdater interface, delegating identity, priority,
 * name and additional information to it. Execute runs the inner updater only while the license
 * checker from the service registry reports valid. It wraps the Revit data with the same services.
 * Any exception the inner updater throws goes to the bug sender instead of reaching Revit.
 */
using Autodesk.Revit.DB;
using Guard;
using System;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitUpdater : IUpdater
    {
        private readonly AddInId _addInId;
        private readonly IRevitUpdater _innerUpdater;
        private readonly IRevitServices _revitServices;

        public RevitUpdater(IRevitUpdater innerUpdater, AddInId addInId, IRevitServices revitServices)
        {
            Guard.ThrowIf.Argument.IsNull(innerUpdater, nameof(innerUpdater));
            Guard.ThrowIf.Argument.IsNull(addInId, nameof(addInId));
            Guard.ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));

            _innerUpdater = innerUpdater;
            _addInId = addInId;
            _revitServices = revitServices;
        }

        public void Execute(UpdaterData data)
        {
            // Services are fetched from the registry on each call rather than held in fields.
            if (_revitServices.GetService<IRevitLicenseChecker>().IsValid())
            {
                try
                {
                    _innerUpdater.Execute(new RevitUpdaterData(data, _revitServices));
                }
                catch (Exception e)
                {
                    _revitServices.GetService<IBugSender>().SendBug(e, true);
                }
            }
        }

        public UpdaterId GetUpdaterId()
        {
            // The Revit updater id pairs this add-in's id with the id the inner updater returns.
            return new UpdaterId(_addInId, _innerUpdater.GetUpdaterId());
        }

        public ChangePriority GetChangePriority()
        {
            return (ChangePriority)_innerUpdater.GetChangePriority();
        }

        public string GetUpdaterName()
        {
            return _innerUpdater.GetUpdaterName();
        }

        public string GetAdditionalInformation()
        {
            return _innerUpdater.GetAdditionalInformation();
        }
    }
}
