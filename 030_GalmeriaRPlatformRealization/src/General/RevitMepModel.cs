/*
 * Wraps a Revit MEPModel and lists its electrical systems as IElectricalSystem wrappers.
 * ElectricalSystems and AssignedElectricalSystems are lazy iterators: they call Revit only when
 * enumerated and yield nothing when Revit returns null. SupplyElectricalSystems is derived from
 * both by matching Id.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;

namespace Galmeria.RPlatform.Realization.General;

internal sealed class RevitMepModel : IRevitMepModel
{
    private readonly Autodesk.Revit.DB.MEPModel _revitMepModel;

    internal RevitMepModel(Autodesk.Revit.DB.MEPModel revitMepModel)
    {
        Guard.ThrowIf.Argument.IsNull(revitMepModel);

        _revitMepModel = revitMepModel;
    }

    #region Implementation of IRevitMepModel

    public IEnumerable<IElectricalSystem> AssignedElectricalSystems
    {
        get
        {
            var systems = _revitMepModel.GetAssignedElectricalSystems();
            // A null collection ends the sequence empty and avoids throwing inside foreach.
            if (systems == null) yield break;
            foreach (var system in systems)
                yield return new Types.Electricity.ElectricalSystem(system);
        }
    }

    public IEnumerable<IElectricalSystem> SupplyElectricalSystems
    {
        get
        {
            var assignedElectricalSystemsIds = AssignedElectricalSystems
                .Select(s => s.Id);
            // This is deferred. For each system, Contains re-runs the assigned query and builds
            // fresh wrappers, so with 3 systems of which 1 is assigned, the result is the other 2,
            // found after 3 passes over the assigned list.
            return ElectricalSystems
                .Where(s => !assignedElectricalSystemsIds.Contains(s.Id));
        }
    }

    public IEnumerable<IElectricalSystem> ElectricalSystems
    {
        get
        {
            var systems = _revitMepModel.GetElectricalSystems();
            if (systems == null) yield break;
            foreach (var system in systems)
                yield return new Types.Electricity.ElectricalSystem(system);
        }
    }

    #endregion
}
