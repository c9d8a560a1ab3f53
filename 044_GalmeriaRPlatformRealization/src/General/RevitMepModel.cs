/*
 * Lists the electrical systems of a Revit MEP model as platform ElectricalSystem wrappers. Both
 * base properties copy Revit's system set into a new list and give an empty list when Revit
 * returns null. SupplyElectricalSystems is derived from them: it holds every system in
 * ElectricalSystems whose Id is not among the assigned ones.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.Types.Electricity;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitMepModel : IRevitMepModel
    {
        private readonly MEPModel _revitMepModel;


        internal RevitMepModel(MEPModel revitMepModel)
        {
            Guard.ThrowIf.Argument.IsNull(revitMepModel, nameof(revitMepModel));

            _revitMepModel = revitMepModel;
        }
        
        
        public IEnumerable<IElectricalSystem> AssignedElectricalSystems
        {
            get
            {
                var systemSet = _revitMepModel.AssignedElectricalSystems;

                var systems = new List<IElectricalSystem>();

                if (systemSet!=null)
                {
                    // The set is non-generic, hence Cast<object>; each item is then cast to a
                    // Revit electrical system, and any other item would throw
                    // InvalidCastException.
                    systems.AddRange(systemSet.Cast<object>().Select(
                        system => new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem)system)));
                }

                return systems;
            }
        }


        public IEnumerable<IElectricalSystem> SupplyElectricalSystems
        {
            get
            {
                var assignedElectricalSystemsIds = AssignedElectricalSystems.Select(s => s.Id);
                // Both property reads happen now, but the filter runs lazily and rescans the
                // assigned ids for each system; for example, systems A, B and C with B assigned
                // yield A and C.
                return ElectricalSystems.Where(s => !assignedElectricalSystemsIds.Contains(s.Id));
            }
        }


        public IEnumerable<IElectricalSystem> ElectricalSystems
        {
            get
            {
                var systemSet = _revitMepModel.ElectricalSystems;

                var systems = new List<IElectricalSystem>();

                if (systemSet != null)
                {
                    systems.AddRange(systemSet.Cast<object>().Select(
                        system => new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem)system)));
                }

                return systems;
            }
        }
    }
}
