/*
 * Adapts a Revit electrical circuit to the platform interface by turning its counts, currents,
 * loads, voltages and length into value objects each time they are read. Wire sizes are parsed
 * from the circuit's wire-size text and matched against the wire type's size table. WireMark
 * groups the hot, neutral and ground wires by size into a single mark string. Phase letters come
 * from the phases that carry apparent current, and circuit members are wrapped as family
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;
using Galmeria.Extensions;
using ElectricalSystemType = Galmeria.RBim.RPlatform.Types.Electricity.ElectricalSystemType;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	internal sealed class ElectricalSystem : RevitElement, IElectricalSystem
	{
		private readonly Autodesk.Revit.DB.Electrical.ElectricalSystem _revitSystem;
		/// <summary>
		/// Divisor applied to every load, apparent load, voltage and voltage drop before the value
		/// is wrapped. For example, a raw 1076.39 becomes 100 watts, volt-amperes or volts.
		/// </summary>
		private const double SquareFeetInSquareMeters = 10.7639;

		public ElectricalSystem(Autodesk.Revit.DB.Electrical.ElectricalSystem revitSystem)
			: base(revitSystem)
		{
			_revitSystem = revitSystem;
		}

		public IEnumerable<IRevitFamilyInstance> Elements
		{
			// Evaluated lazily: only family-instance members are kept, and each one is wrapped
			// again on every enumeration.
			get { return _revitSystem.Elements.OfType<FamilyInstance>().Select(e => new RevitFamilyInstance(e)); }
		}

		#region IElectricalSystem Members

		public Galmeria.ValueObjects.Common.Count GroundConductorsNumber
		{
			get { return new Galmeria.ValueObjects.Common.Count((uint)_revitSystem.GroundConductorsNumber); }
		}

		public Galmeria.ValueObjects.Common.Count NeutralConductorsNumber
		{
			get { return new Galmeria.ValueObjects.Common.Count((uint)_revitSystem.NeutralConductorsNumber); }
		}

		public Galmeria.ValueObjects.Common.Count HotConductorsNumber
		{
			get { return new Galmeria.ValueObjects.Common.Count((uint)_revitSystem.HotConductorsNumber); }
		}

		public Galmeria.ValueObjects.Common.Count RunsNumber
		{
			get { return new Galmeria.ValueObjects.Common.Count((uint)_revitSystem.RunsNumber); }
		}

		public string WireSizeString
		{
			get { return _revitSystem.WireSizeString; }
		}

		public bool BalancedLoad
		{
			get { return _revitSystem.BalancedLoad; }
		}

		public Galmeria.ValueObjects.Common.Efficiency PowerFactor
		{
			get { return Galmeria.ValueObjects.Common.Efficiency.FromParts(_revitSystem.PowerFactor); }
		}

		public Galmeria.ValueObjects.Electricity.Voltage VoltageDrop
		{
			get { return Galmeria.ValueObjects.Electricity.Voltage.FromVolts(_revitSystem.VoltageDrop / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.Current TrueCurrentPhaseC
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.TrueCurrentPhaseC); }
		}

		public Galmeria.ValueObjects.Electricity.Current TrueCurrentPhaseB
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.TrueCurrentPhaseB); }
		}

		public Galmeria.ValueObjects.Electricity.Current TrueCurrentPhaseA
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.TrueCurrentPhaseA); }
		}

		public Galmeria.ValueObjects.Electricity.Current TrueCurrent
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.TrueCurrent); }
		}

		public Galmeria.ValueObjects.Electricity.Power TrueLoadPhaseC
		{
			get { return Galmeria.ValueObjects.Electricity.Power.FromWatts(_revitSystem.TrueLoadPhaseC / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.Power TrueLoadPhaseB
		{
			get { return Galmeria.ValueObjects.Electricity.Power.FromWatts(_revitSystem.TrueLoadPhaseB / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.Power TrueLoadPhaseA
		{
			get { return Galmeria.ValueObjects.Electricity.Power.FromWatts(_revitSystem.TrueLoadPhaseA / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.Power TrueLoad
		{
			get { return Galmeria.ValueObjects.Electricity.Power.FromWatts(_revitSystem.TrueLoad / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.Current ApparentCurrentPhaseC
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.ApparentCurrentPhaseC); }
		}

		public Galmeria.ValueObjects.Electricity.Current ApparentCurrentPhaseB
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.ApparentCurrentPhaseB); }
		}

		public Galmeria.ValueObjects.Electricity.Current ApparentCurrentPhaseA
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.ApparentCurrentPhaseA); }
		}

		public Galmeria.ValueObjects.Electricity.Current ApparentCurrent
		{
			get { return Galmeria.ValueObjects.Electricity.Current.FromAmperes(_revitSystem.ApparentCurrent); }
		}

		public Galmeria.ValueObjects.Electricity.ApparentPower ApparentLoadPhaseC
		{
			get { return Galmeria.ValueObjects.Electricity.ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseC / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.ApparentPower ApparentLoadPhaseB
		{
			get { return Galmeria.ValueObjects.Electricity.ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseB / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.ApparentPower ApparentLoadPhaseA
		{
			get { return Galmeria.ValueObjects.Electricity.ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseA / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.ApparentPower ApparentLoad
		{
			get { return Galmeria.ValueObjects.Electricity.ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoad / SquareFeetInSquareMeters); }
		}

		public Galmeria.ValueObjects.Electricity.Voltage Voltage
		{
			// Uses the same divisor as the loads.
			get { return Galmeria.ValueObjects.Electricity.Voltage.FromVolts(_revitSystem.Voltage / SquareFeetInSquareMeters); }
		}

		public double Rating
		{
			// Rating and StartSlot are passed through as raw values with no unit conversion.
			get { return _revitSystem.Rating; }
		}

		public int StartSlot
		{
			get { return _revitSystem.StartSlot; }
		}

		public Galmeria.ValueObjects.Common.Count PolesNumber
		{
			get { return new Galmeria.ValueObjects.Common.Count((uint)_revitSystem.PolesNumber); }
		}

		public string LoadClassifications
		{
			get { return _revitSystem.LoadClassifications; }
		}

		public Galmeria.ValueObjects.Common.Distance Length
		{
			// The Revit length is taken as feet.
			get { return Galmeria.ValueObjects.Common.Distance.FromFt(_revitSystem.Length); }
		}

		public ElectricalSystemType SystemType
		{
			// The Revit enum is converted by numeric value, so both enums must keep matching
			// member values for this cast and IsPower to be correct.
			get { return (ElectricalSystemType)_revitSystem.SystemType; }
		}

		public bool IsPower
		{
			// True only for the balanced, circuit and unbalanced power types; any other system
			// type gives false.
			get { return SystemType == ElectricalSystemType.PowerBalanced || SystemType == ElectricalSystemType.PowerCircuit || SystemType == ElectricalSystemType.PowerUnbalanced; }
		}

		public string PanelName
		{
			get { return _revitSystem.PanelName; }
		}

		public string LoadName
		{
			get { return _revitSystem.LoadName; }
		}

		public string CircuitNumber
		{
			get { return _revitSystem.CircuitNumber; }
		}

		public string Phase
		{
			get
			{
				// Letters are added in the order A, B, C for each phase whose apparent current is
				// non-zero. Current only on A and C gives "AC", and no current on any phase gives
				// an empty string.
				var result = string.Empty;
				if (!_revitSystem.ApparentCurrentPhaseA.IsZero()) result += "A";
				if (!_revitSystem.ApparentCurrentPhaseB.IsZero()) result += "B";
				if (!_revitSystem.ApparentCurrentPhaseC.IsZero()) result += "C";
				return result;
			}
		}

		/// <summary>
		/// Returns the wire size at one position of the comma-separated wire-size text. The callers
		/// below use 0 for the hot wire, 1 for neutral and 2 for ground.
		/// </summary>
		private IWireSize GetWireSize(int index)
		{
			try
			{
				var sizeString = _revitSystem.WireSizeString.Split(',')[index].Trim();
				// Keeps everything after the first '#'. If there is no '#', IndexOf returns -1 and
				// the whole trimmed part is kept. For example, the part " #10" gives "10".
				var sizeName = sizeString.Substring(sizeString.IndexOf('#') + 1);
				// The name must match exactly one of the sizes in the wire type's temperature
				// rating; if none matches, the result is null.
				var wireSize = _revitSystem.WireType.TemperatureRating.WireSizes.OfType<WireSize>().FirstOrDefault(ws => ws.Size == sizeName);
				return wireSize == null ? null : new RevitWireSize(wireSize);
			}
			catch (Exception)
			{
				// Any failure along the way, such as too few comma-separated parts for the index
				// or a missing wire type, returns null instead of throwing.
				return null;
			}
		}

		public IWireSize CurrentWire
		{
			get { return GetWireSize(0); }
		}

		public IWireSize NeutralWire
		{
			get { return GetWireSize(1); }
		}

		public IWireSize GroundWire
		{
			get { return GetWireSize(2); }
		}

		public string WireMark
		{
			get
			{
				var currentWire = CurrentWire;
				var neutralWire = NeutralWire;
				var groundWire = GroundWire;
				// Keys compare by size name through RevitWireSize equality. Wires of the same size
				// therefore share one entry, and their conductor counts are added together.
				var wireGroup = new Dictionary<IWireSize, uint>();
				if (currentWire != null)
				{
					wireGroup[currentWire] = 0;
					wireGroup[currentWire] += HotConductorsNumber.Value;
				}
				if (neutralWire != null)
				{
					if (wireGroup.ContainsKey(neutralWire)) wireGroup[neutralWire] += NeutralConductorsNumber.Value;
					else wireGroup[neutralWire] = NeutralConductorsNumber.Value;
				}
				if (groundWire != null)
				{
					if (wireGroup.ContainsKey(groundWire)) wireGroup[groundWire] += GroundConductorsNumber.Value;
					else wireGroup[groundWire] = GroundConductorsNumber.Value;
				}

				// Each entry becomes "countxsize", and entries are joined with '+' with the
				// trailing '+' removed. Hot and neutral of size 12 with 2 and 1 conductors, plus
				// ground of size 10 with 1, give "3x12+1x10". If no wire resolves, the result is
				// an empty string.
				return wireGroup.Aggregate(string.Empty, (current, sizeGroup) => current + string.Format("{0}x{1}+", sizeGroup.Value, sizeGroup.Key.Size)).TrimEnd('+');
			}
		}

		public IRevitFamilyInstance BaseEquipment
		{
			get
			{
				var baseEquip = _revitSystem.BaseEquipment;
				// If the circuit has no base equipment, the result is null instead of a wrapper.
				return baseEquip == null ? null : new RevitFamilyInstance(baseEquip);
			}
		}

		#endregion IElectricalSystem Members
	}
}
