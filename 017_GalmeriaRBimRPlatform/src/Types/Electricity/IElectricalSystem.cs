/*
 * Read-only view of an electrical system: its connected family instances, conductor, run and pole
 * counts, wire sizes, load, current and voltage values (as totals and for phases A to C), panel
 * and circuit identifiers, and its base equipment.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
	public interface IElectricalSystem : ITypedRevitElement
	{
		IEnumerable<IRevitFamilyInstance> Elements { get; }
		Count GroundConductorsNumber { get; }
		Count NeutralConductorsNumber { get; }
		Count HotConductorsNumber { get; }
		Count RunsNumber { get; }
		/// <summary>
		/// WireSizeString gives the size as text, separate from the IWireSize members below.
		/// </summary>
		string WireSizeString { get; }
		bool BalancedLoad { get; }
		Efficiency PowerFactor { get; }
		Voltage VoltageDrop { get; }
		/// <summary>
		/// The per-phase values are listed in C, B, A order before each total; true loads use
		/// Power, while apparent loads use ApparentPower.
		/// </summary>
		Current TrueCurrentPhaseC { get; }
		Current TrueCurrentPhaseB { get; }
		Current TrueCurrentPhaseA { get; }
		Current TrueCurrent { get; }
		Power TrueLoadPhaseC { get; }
		Power TrueLoadPhaseB { get; }
		Power TrueLoadPhaseA { get; }
		Power TrueLoad { get; }
		Current ApparentCurrentPhaseC { get; }
		Current ApparentCurrentPhaseB { get; }
		Current ApparentCurrentPhaseA { get; }
		Current ApparentCurrent { get; }
		ApparentPower ApparentLoadPhaseC { get; }
		ApparentPower ApparentLoadPhaseB { get; }
		ApparentPower ApparentLoadPhaseA { get; }
		ApparentPower ApparentLoad { get; }
		Voltage Voltage { get; }
		/// <summary>
		/// Rating is a plain double with no value type, unlike the typed quantities around it.
		/// </summary>
		double Rating { get; }
		int StartSlot { get; }
		Count PolesNumber { get; }
		string LoadClassifications { get; }
		Distance Length { get; }
		/// <summary>
		/// SystemType gives the ElectricalSystemType kind, and IsPower is a separate boolean flag.
		/// </summary>
		ElectricalSystemType SystemType { get; }
		bool IsPower { get; }
		string PanelName { get; }
		string LoadName { get; }
		string CircuitNumber { get; }
		string Phase { get; }
		IRevitFamilyInstance BaseEquipment { get; }
		IWireSize CurrentWire { get; }
		IWireSize NeutralWire { get; }
		IWireSize GroundWire { get; }
		string WireMark { get; }
	}
}
