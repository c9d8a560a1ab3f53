/*
 * Decides whether a platform element is electrical equipment and wraps it as an
 * ElectricalEquipmentInstance.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
    internal sealed class ElectricalEquipmentInstanceFactory : IElectricalEquipmentInstanceFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            // Returns false without throwing for null, for elements that are not RevitElement, for
            // non-family instances and for other MEP models.
            return ((revitElement as RevitElement)?.Element as FamilyInstance)?.MEPModel is ElectricalEquipment;
        }

        public IElectricalEquipmentInstance Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The casts assume IsSuitable returned true for this element.
            return new ElectricalEquipmentInstance((FamilyInstance)((RevitElement)revitElement).Element);
        }
    }
}
