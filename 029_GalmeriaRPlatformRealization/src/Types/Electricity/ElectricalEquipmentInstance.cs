/*
 * Adapts a Revit family instance whose MEP model is electrical equipment, exposing its electrical
 * systems as wrapped IElectricalSystem sequences. The factory's IsSuitable checks the MEP model
 * type, and Create relies on that check because the constructor casts without testing. Each
 * property rewraps the Revit sets on every enumeration, so systems are matched by UniqueId rather
 * than by wrapper identity.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
    internal sealed class ElectricalEquipmentInstance
        : RevitFamilyInstance,
          IElectricalEquipmentInstance
    {
        private readonly ElectricalEquipment _electricalEquipment;

        public ElectricalEquipmentInstance(FamilyInstance element)
            : base(element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof (element));
            // A MEP model of any other kind throws InvalidCastException here.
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
                // This query is deferred, so it is enumerated again, with fresh wrappers, for each
                // candidate tested below. The result keeps connected systems whose id is not among
                // the assigned ones.
                IEnumerable<string> assignedElectricalSystemsIds = AssignedElectricalSystems.Select(s => s.UniqueId);
                return ElectricalSystems.Where(s => !assignedElectricalSystemsIds.Contains(s.UniqueId));
            }
        }

        private static IEnumerable<IElectricalSystem> ConvertSet(ElectricalSystemSet systemSet)
        {
            // A null set gives an empty sequence, and OfType drops any member that is not a Revit
            // ElectricalSystem.
            IEnumerable<IElectricalSystem> results = systemSet?.OfType<global::Autodesk.Revit.DB.Electrical.ElectricalSystem>()
                       .Select(s => new ElectricalSystem(s));

            return results ?? Enumerable.Empty<IElectricalSystem>();
        }
    }

    internal sealed class ElectricalEquipmentInstanceFactory
        : IElectricalEquipmentInstanceFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            // Yields false for an element that is not a FamilyInstance, because the
            // null-conditional turns the test into null is ElectricalEquipment.
            return (((RevitElement) revitElement).Element as FamilyInstance)?.MEPModel is ElectricalEquipment;
        }

        public IElectricalEquipmentInstance Create(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            return new ElectricalEquipmentInstance((FamilyInstance)((RevitElement) revitElement).Element);
        }
    }
}
