/*
 * Gathers one typed element factory per supported element kind in a single object, so that callers
 * can get all of them through one interface. Each factory is created together with the container
 * and then reused for every request.
 */
#region Usings

using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Types.Common;
using Galmeria.RPlatform.Realization.Types.Electricity;
using Galmeria.RPlatform.Realization.Types.Mechanical;

#endregion

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class TypedObjectsFactories: ITypedObjectsFactories
    {
        #region c-tor

        /// <summary>
        /// The constructor body is empty because the property initializers below create every
        /// factory, and they run before it.
        /// </summary>
        public TypedObjectsFactories()
        {
        }

        #endregion

        #region reference
        /// <summary>
        /// Each get-only property is set once per container instance, so repeated reads return the
        /// same factory object.
        /// </summary>
        public IGenericModelFactory GenericModelFactory { get; } = new GenericModelFactory();
        public ISpaceFactory SpaceFactory { get; } = new SpaceFactory();
        public ICeilingAndFloorFactory CeilingAndFloorFactory { get; } = new CeilingAndFloorFactory();
        public ICeilingFactory CeilingFactory { get; } = new CeilingFactory();
        public ILightingFixtureInstanceFactory LightingFixtureInstanceFactory { get; } = new LightingFixtureInstanceFactory();
        public IElectricalEquipmentInstanceFactory ElectricalEquipmentInstanceFactory { get; } = new ElectricalEquipmentInstanceFactory();
        public IElectricalSystemFactory ElectricalSystemFactory { get; } = new ElectricalSystemFactory();
        #endregion
    }
}
