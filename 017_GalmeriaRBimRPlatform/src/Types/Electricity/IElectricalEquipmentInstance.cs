/*
 * Equipment family instance that exposes its electrical systems as five sequences: assigned,
 * supply, all, power and power-assigned.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
	public interface IElectricalEquipmentInstance : ITypedRevitFamilyInstance
	{
		IEnumerable<IElectricalSystem> AssignedElectricalSystems { get; }
		IEnumerable<IElectricalSystem> SupplyElectricalSystems { get; }
		IEnumerable<IElectricalSystem> ElectricalSystems { get; }
		IEnumerable<IElectricalSystem> PowerElectricalSystems { get; }
		IEnumerable<IElectricalSystem> PowerAssignedElectricalSystems { get; }
	}
}
