/*
 * Exposes three collections of electrical systems on an MEP model: the assigned systems, all
 * systems and the supply systems.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitMepModel {
        IEnumerable<IElectricalSystem> AssignedElectricalSystems { get; }
        IEnumerable<IElectricalSystem> ElectricalSystems { get; }
        IEnumerable<IElectricalSystem> SupplyElectricalSystems { get; }
    }
}
