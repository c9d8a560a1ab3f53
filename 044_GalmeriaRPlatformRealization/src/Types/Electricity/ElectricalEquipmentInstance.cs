/*
 * Wraps a Revit family instance whose MEP model is electrical equipment and exposes its electrical
 * systems as IElectricalSystem wrappers. Every property re-reads the Revit sets through ConvertSet
 * on each access. The power views filter those results by IsPower, and the supply view is built
 * from both sets.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
    internal sealed class ElectricalEquipmentInstance : RevitFamilyInstance, IElectricalEquipmentInstance
    {
        private readonly ElectricalEquipment _electricalEquipment;

        public ElectricalEquipmentInstance(FamilyInstance element) : base(element)
        {
            ThrowIf.Argument.IsNull(element, nameof(element));
            // The cast throws if MEPModel is not ElectricalEquipment, so callers go through the
            // factory's IsSuitable check first.
            _electricalEquipment = (ElectricalEquipment)element.MEPModel;
        }

        public IEnumerable<IElectricalSystem> AssignedElectricalSystems => ConvertSet(_electricalEquipment.AssignedElectricalSystems);

        public IEnumerable<IElectricalSystem> PowerAssignedElectricalSystems => AssignedElectricalSystems.Where(s => s.IsPower);

        public IEnumerable<IElectricalSystem> ElectricalSystems => ConvertSet(_electricalEquipment.ElectricalSystems);

        public IEnumerable<IElectricalSystem> PowerElectricalSystems => ElectricalSystems.Where(s => s.IsPower);

        public IEnumerable<IElectricalSystem> SupplyElectricalSystems
        {
            get
            {
                IEnumerable<string> assignedElectricalSystemsIds = AssignedElectricalSystems.Select(s => s.UniqueId);
                // Systems are matched by UniqueId. For example, if the equipment has systems A, B
                // and C and only B is assigned, the result is A and C.
                return ElectricalSystems.Where(s => !assignedElectricalSystemsIds.Contains(s.UniqueId));
            }
        }

        private static IEnumerable<IElectricalSystem> ConvertSet(ElectricalSystemSet systemSet)
        {
            // A null set yields an empty sequence. Entries that are not Revit electrical systems
            // are skipped, and the wrappers are built lazily, so each enumeration creates new
            // ones.
            var res = systemSet?.OfType<Autodesk.Revit.DB.Electrical.ElectricalSystem>().Select(s => new ElectricalSystem(s));
            return res ?? Enumerable.Empty<IElectricalSystem>();
        }
    }
}
