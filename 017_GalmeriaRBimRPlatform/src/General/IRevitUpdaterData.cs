/*
 * Defines the data passed to IRevitUpdater.Execute: the ids of added, deleted and modified
 * elements, plus the document and the services.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitUpdaterData
    {
        ICollection<RevitElementId> GetAddedElementIds();
        ICollection<RevitElementId> GetDeletedElementIds();
        ICollection<RevitElementId> GetModifiedElementIds();
        IRevitDocument Document { get; }
        IRevitServices RevitServices { get; }
    }
}
