/*
 * Groups the typed element factories by discipline: mechanical spaces, ceilings and floors;
 * electrical lighting fixtures, equipment and systems; and generic models.
 * IRevitApplication.Factories exposes one instance.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RBim.RPlatform.Types.Common;

namespace Galmeria.RBim.RPlatform.General {
    public interface ITypedObjectsFactories {
        // Mechanical
        ISpaceFactory SpaceFactory { get; }
        ICeilingAndFloorFactory CeilingAndFloorFactory { get; }
        ICeilingFactory CeilingFactory { get; }

        //Electrical 
        ILightingFixtureInstanceFactory LightingFixtureInstanceFactory { get; }
        IElectricalEquipmentInstanceFactory ElectricalEquipmentInstanceFactory { get; }
        IElectricalSystemFactory ElectricalSystemFactory { get; }

        IGenericModelFactory GenericModelFactory { get; }
    }
}
