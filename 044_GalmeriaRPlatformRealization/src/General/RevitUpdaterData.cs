/*
 * Wraps Revit's UpdaterData for a platform updater, converting added, deleted and modified element
 * ids to platform ids and carrying the service registry along.
 */
using Autodesk.Revit.DB;
using Guard;
using System.Collections.Generic;
using System.Linq;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitUpdaterData : IRevitUpdaterData
    {
        private readonly UpdaterData _updaterData;

        public RevitUpdaterData(UpdaterData updaterData, IRevitServices revitServices)
        {
            Guard.ThrowIf.Argument.IsNull(updaterData, nameof(updaterData));
            Guard.ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));

            _updaterData = updaterData;
            RevitServices = revitServices;
        }

        public ICollection<RevitElementId> GetAddedElementIds()
        {
            // Each call converts the ids again into a new list, so changes to a returned list stay
            // out of later calls.
            return _updaterData.GetAddedElementIds().Select(id => id.ToGalmeriaId()).ToList();
        }

        public ICollection<RevitElementId> GetDeletedElementIds()
        {
            return _updaterData.GetDeletedElementIds().Select(id => id.ToGalmeriaId()).ToList();
        }

        public ICollection<RevitElementId> GetModifiedElementIds()
        {
            return _updaterData.GetModifiedElementIds().Select(id => id.ToGalmeriaId()).ToList();
        }

        /// <summary>
        /// Builds a new document wrapper on every read.
        /// </summary>
        public IRevitDocument Document => new RevitDocument(_updaterData.GetDocument());
        /// <summary>
        /// The registry passed in by RevitUpdater, which the inner updater uses to look up
        /// services.
        /// </summary>
        public IRevitServices RevitServices { get; }
    }
}
