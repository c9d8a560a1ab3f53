/*
 * Translates the platform's unit-type enum into Revit's ForgeTypeId spec identifiers. The
 * translation uses one fixed table, built once in a lazily created single instance. The
 * constructor fills a two-sided dictionary with every listed pair, so duplicates on either side
 * are caught while the table is built and not later. Callers reach the table only through
 * Instance, and ToSpecTypeId reads the forward side. Any enum value that is not listed fails at
 * lookup time rather than mapping to a default.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization
{
    /// <summary>
    /// Sealed, and its constructor is private, so the instance behind Instance is the only one;
    /// code outside cannot build a second table with different contents.
    /// </summary>
    internal sealed class RevitUnitTypeConverter
    {
        /// <summary>
        /// Holds both directions of the mapping. Only the forward side is read here, but the
        /// reverse side still makes each spec identifier appear at most once.
        /// </summary>
        private readonly TwoSidedDictionary<RevitUnitType, ForgeTypeId> _twoSidedDictionary =
            new TwoSidedDictionary<RevitUnitType, ForgeTypeId>();

        /// <summary>
        /// Lazy runs the constructor on first access and keeps the result. With its default mode,
        /// an exception thrown while filling the table is cached and rethrown on every later
        /// access.
        /// </summary>
        private static readonly Lazy<RevitUnitTypeConverter> _instance =
            new Lazy<RevitUnitTypeConverter>(() => new RevitUnitTypeConverter());

        /// <summary>
        /// The table is complete before the instance is visible, so no lookup can see it half
        /// filled.
        /// </summary>
        private RevitUnitTypeConverter()
        {
            FillDictionary();
        }

        /// <summary>
        /// The first read of this property builds and fills the table; later reads return the same
        /// object.
        /// </summary>
        public static RevitUnitTypeConverter Instance => _instance.Value;

        /// <summary>
        /// Forwards to the forward lookup. For example, RevitUnitType.Area finds SpecTypeId.Area.
        /// An enum value that has no entry, such as an integer cast to RevitUnitType that is not
        /// listed below, throws KeyNotFoundException instead of returning a default.
        /// </summary>
        public ForgeTypeId ToSpecTypeId(RevitUnitType revitUnitType)
        {
            return _twoSidedDictionary.Get(revitUnitType);
        }

        /// <summary>
        /// Each call adds one enum-to-spec pair to both sides of the dictionary. Calling this a
        /// second time on the same instance would throw, because every key is already present. The
        /// order of the calls does not change any lookup result.
        /// </summary>
        private void FillDictionary()
        {
            // Basic geometric quantities come first. These include length, area, volume, angle,
            // plain numbers, sheet length and site angle.
            _twoSidedDictionary.Add(RevitUnitType.Length, SpecTypeId.Length);
            _twoSidedDictionary.Add(RevitUnitType.Area, SpecTypeId.Area);
            _twoSidedDictionary.Add(RevitUnitType.Volume, SpecTypeId.Volume);
            _twoSidedDictionary.Add(RevitUnitType.Angle, SpecTypeId.Angle);
            _twoSidedDictionary.Add(RevitUnitType.Number, SpecTypeId.Number);
            _twoSidedDictionary.Add(RevitUnitType.SheetLength, SpecTypeId.SheetLength);
            _twoSidedDictionary.Add(RevitUnitType.SiteAngle, SpecTypeId.SiteAngle);
            // HVAC-related quantities map one to one to the spec identifiers of the same name.
            _twoSidedDictionary.Add(RevitUnitType.HvacDensity, SpecTypeId.HvacDensity);
            _twoSidedDictionary.Add(RevitUnitType.HvacEnergy, SpecTypeId.HvacEnergy);
            _twoSidedDictionary.Add(RevitUnitType.HvacFriction, SpecTypeId.HvacFriction);
            _twoSidedDictionary.Add(RevitUnitType.HvacPower, SpecTypeId.HvacPower);
            _twoSidedDictionary.Add(RevitUnitType.HvacPowerDensity, SpecTypeId.HvacPowerDensity);
            _twoSidedDictionary.Add(RevitUnitType.HvacPressure, SpecTypeId.HvacPressure);
            _twoSidedDictionary.Add(RevitUnitType.HvacTemperature, SpecTypeId.HvacTemperature);
            _twoSidedDictionary.Add(RevitUnitType.HvacVelocity, SpecTypeId.HvacVelocity);
            _twoSidedDictionary.Add(RevitUnitType.AirFlow, SpecTypeId.AirFlow);
            _twoSidedDictionary.Add(RevitUnitType.DuctSize, SpecTypeId.DuctSize);
            _twoSidedDictionary.Add(RevitUnitType.CrossSection, SpecTypeId.CrossSection);
            _twoSidedDictionary.Add(RevitUnitType.HeatGain, SpecTypeId.HeatGain);
            // Electrical and lighting quantities. Each one maps to the spec identifier with the
            // matching name.
            _twoSidedDictionary.Add(RevitUnitType.Current, SpecTypeId.Current);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalPotential, SpecTypeId.ElectricalPotential);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalFrequency, SpecTypeId.ElectricalFrequency);
            _twoSidedDictionary.Add(RevitUnitType.Illuminance, SpecTypeId.Illuminance);
            _twoSidedDictionary.Add(RevitUnitType.LuminousFlux, SpecTypeId.LuminousFlux);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalPower, SpecTypeId.ElectricalPower);
            _twoSidedDictionary.Add(RevitUnitType.HvacRoughness, SpecTypeId.HvacRoughness);
            // Structural force and moment quantities, together with their scale variants, each map
            // to their own spec identifier.
            _twoSidedDictionary.Add(RevitUnitType.Force, SpecTypeId.Force);
            _twoSidedDictionary.Add(RevitUnitType.LinearForce, SpecTypeId.LinearForce);
            _twoSidedDictionary.Add(RevitUnitType.AreaForce, SpecTypeId.AreaForce);
            _twoSidedDictionary.Add(RevitUnitType.Moment, SpecTypeId.Moment);
            _twoSidedDictionary.Add(RevitUnitType.ForceScale, SpecTypeId.ForceScale);
            _twoSidedDictionary.Add(RevitUnitType.LinearForceScale, SpecTypeId.LinearForceScale);
            _twoSidedDictionary.Add(RevitUnitType.AreaForceScale, SpecTypeId.AreaForceScale);
            _twoSidedDictionary.Add(RevitUnitType.MomentScale, SpecTypeId.MomentScale);
            _twoSidedDictionary.Add(RevitUnitType.ApparentPower, SpecTypeId.ApparentPower);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalPowerDensity, SpecTypeId.ElectricalPowerDensity);
            // Piping quantities are kept separate from the HVAC ones with similar names, because
            // each has its own spec identifier.
            _twoSidedDictionary.Add(RevitUnitType.PipingDensity, SpecTypeId.PipingDensity);
            _twoSidedDictionary.Add(RevitUnitType.Flow, SpecTypeId.Flow);
            _twoSidedDictionary.Add(RevitUnitType.PipingFriction, SpecTypeId.PipingFriction);
            _twoSidedDictionary.Add(RevitUnitType.PipingPressure, SpecTypeId.PipingPressure);
            _twoSidedDictionary.Add(RevitUnitType.PipingTemperature, SpecTypeId.PipingTemperature);
            _twoSidedDictionary.Add(RevitUnitType.PipingVelocity, SpecTypeId.PipingVelocity);
            _twoSidedDictionary.Add(RevitUnitType.PipingViscosity, SpecTypeId.PipingViscosity);
            _twoSidedDictionary.Add(RevitUnitType.PipeSize, SpecTypeId.PipeSize);
            _twoSidedDictionary.Add(RevitUnitType.PipingRoughness, SpecTypeId.PipingRoughness);
            _twoSidedDictionary.Add(RevitUnitType.Stress, SpecTypeId.Stress);
            _twoSidedDictionary.Add(RevitUnitType.UnitWeight, SpecTypeId.UnitWeight);
            _twoSidedDictionary.Add(RevitUnitType.ThermalExpansionCoefficient, SpecTypeId.ThermalExpansionCoefficient);
            _twoSidedDictionary.Add(RevitUnitType.LinearMoment, SpecTypeId.LinearMoment);
            _twoSidedDictionary.Add(RevitUnitType.LinearMomentScale, SpecTypeId.LinearMomentScale);
            _twoSidedDictionary.Add(RevitUnitType.PointSpringCoefficient, SpecTypeId.PointSpringCoefficient);
            // The call is wrapped over two lines only for length and adds a single pair like the
            // others.
            _twoSidedDictionary.Add(RevitUnitType.RotationalPointSpringCoefficient,
                SpecTypeId.RotationalPointSpringCoefficient);
            _twoSidedDictionary.Add(RevitUnitType.LineSpringCoefficient, SpecTypeId.LineSpringCoefficient);
            _twoSidedDictionary.Add(RevitUnitType.RotationalLineSpringCoefficient,
                SpecTypeId.RotationalLineSpringCoefficient);
            _twoSidedDictionary.Add(RevitUnitType.AreaSpringCoefficient, SpecTypeId.AreaSpringCoefficient);
            _twoSidedDictionary.Add(RevitUnitType.PipingVolume, SpecTypeId.PipingVolume);
            _twoSidedDictionary.Add(RevitUnitType.HvacViscosity, SpecTypeId.HvacViscosity);
            _twoSidedDictionary.Add(RevitUnitType.HeatTransferCoefficient, SpecTypeId.HeatTransferCoefficient);
            // Load and air-flow ratios, slopes and a few general quantities follow; each has its
            // own matching spec identifier.
            _twoSidedDictionary.Add(RevitUnitType.AirFlowDensity, SpecTypeId.AirFlowDensity);
            _twoSidedDictionary.Add(RevitUnitType.Slope, SpecTypeId.Slope);
            _twoSidedDictionary.Add(RevitUnitType.CoolingLoad, SpecTypeId.CoolingLoad);
            _twoSidedDictionary.Add(RevitUnitType.CoolingLoadDividedByArea, SpecTypeId.CoolingLoadDividedByArea);
            _twoSidedDictionary.Add(RevitUnitType.CoolingLoadDividedByVolume, SpecTypeId.CoolingLoadDividedByVolume);
            _twoSidedDictionary.Add(RevitUnitType.HeatingLoad, SpecTypeId.HeatingLoad);
            _twoSidedDictionary.Add(RevitUnitType.HeatingLoadDividedByArea, SpecTypeId.HeatingLoadDividedByArea);
            _twoSidedDictionary.Add(RevitUnitType.HeatingLoadDividedByVolume, SpecTypeId.HeatingLoadDividedByVolume);
            _twoSidedDictionary.Add(RevitUnitType.AirFlowDividedByVolume, SpecTypeId.AirFlowDividedByVolume);
            _twoSidedDictionary.Add(RevitUnitType.AirFlowDividedByCoolingLoad, SpecTypeId.AirFlowDividedByCoolingLoad);
            _twoSidedDictionary.Add(RevitUnitType.AreaDividedByCoolingLoad, SpecTypeId.AreaDividedByCoolingLoad);
            _twoSidedDictionary.Add(RevitUnitType.WireDiameter, SpecTypeId.WireDiameter);
            _twoSidedDictionary.Add(RevitUnitType.HvacSlope, SpecTypeId.HvacSlope);
            _twoSidedDictionary.Add(RevitUnitType.PipingSlope, SpecTypeId.PipingSlope);
            _twoSidedDictionary.Add(RevitUnitType.Currency, SpecTypeId.Currency);
            _twoSidedDictionary.Add(RevitUnitType.Efficacy, SpecTypeId.Efficacy);
            _twoSidedDictionary.Add(RevitUnitType.Wattage, SpecTypeId.Wattage);
            _twoSidedDictionary.Add(RevitUnitType.ColorTemperature, SpecTypeId.ColorTemperature);
            _twoSidedDictionary.Add(RevitUnitType.DecimalSheetLength, SpecTypeId.DecimalSheetLength);
            _twoSidedDictionary.Add(RevitUnitType.LuminousIntensity, SpecTypeId.LuminousIntensity);
            _twoSidedDictionary.Add(RevitUnitType.Luminance, SpecTypeId.Luminance);
            _twoSidedDictionary.Add(RevitUnitType.AreaDividedByHeatingLoad, SpecTypeId.AreaDividedByHeatingLoad);
            _twoSidedDictionary.Add(RevitUnitType.Factor, SpecTypeId.Factor);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalTemperature, SpecTypeId.ElectricalTemperature);
            _twoSidedDictionary.Add(RevitUnitType.CableTraySize, SpecTypeId.CableTraySize);
            _twoSidedDictionary.Add(RevitUnitType.ConduitSize, SpecTypeId.ConduitSize);
            _twoSidedDictionary.Add(RevitUnitType.ReinforcementVolume, SpecTypeId.ReinforcementVolume);
            _twoSidedDictionary.Add(RevitUnitType.ReinforcementLength, SpecTypeId.ReinforcementLength);
            _twoSidedDictionary.Add(RevitUnitType.DemandFactor, SpecTypeId.DemandFactor);
            _twoSidedDictionary.Add(RevitUnitType.DuctInsulationThickness, SpecTypeId.DuctInsulationThickness);
            _twoSidedDictionary.Add(RevitUnitType.DuctLiningThickness, SpecTypeId.DuctLiningThickness);
            _twoSidedDictionary.Add(RevitUnitType.PipeInsulationThickness, SpecTypeId.PipeInsulationThickness);
            _twoSidedDictionary.Add(RevitUnitType.ThermalResistance, SpecTypeId.ThermalResistance);
            _twoSidedDictionary.Add(RevitUnitType.ThermalMass, SpecTypeId.ThermalMass);
            // Structural analysis and section properties. Each of these names a spec identifier of
            // its own.
            _twoSidedDictionary.Add(RevitUnitType.Acceleration, SpecTypeId.Acceleration);
            _twoSidedDictionary.Add(RevitUnitType.BarDiameter, SpecTypeId.BarDiameter);
            _twoSidedDictionary.Add(RevitUnitType.CrackWidth, SpecTypeId.CrackWidth);
            _twoSidedDictionary.Add(RevitUnitType.Displacement, SpecTypeId.Displacement);
            _twoSidedDictionary.Add(RevitUnitType.Energy, SpecTypeId.Energy);
            _twoSidedDictionary.Add(RevitUnitType.StructuralFrequency, SpecTypeId.StructuralFrequency);
            _twoSidedDictionary.Add(RevitUnitType.Mass, SpecTypeId.Mass);
            _twoSidedDictionary.Add(RevitUnitType.MassPerUnitLength, SpecTypeId.MassPerUnitLength);
            _twoSidedDictionary.Add(RevitUnitType.MomentOfInertia, SpecTypeId.MomentOfInertia);
            _twoSidedDictionary.Add(RevitUnitType.SurfaceAreaPerUnitLength, SpecTypeId.SurfaceAreaPerUnitLength);
            _twoSidedDictionary.Add(RevitUnitType.Period, SpecTypeId.Period);
            _twoSidedDictionary.Add(RevitUnitType.Pulsation, SpecTypeId.Pulsation);
            _twoSidedDictionary.Add(RevitUnitType.ReinforcementArea, SpecTypeId.ReinforcementArea);
            _twoSidedDictionary.Add(RevitUnitType.ReinforcementAreaPerUnitLength,
                SpecTypeId.ReinforcementAreaPerUnitLength);
            _twoSidedDictionary.Add(RevitUnitType.ReinforcementCover, SpecTypeId.ReinforcementCover);
            _twoSidedDictionary.Add(RevitUnitType.ReinforcementSpacing, SpecTypeId.ReinforcementSpacing);
            _twoSidedDictionary.Add(RevitUnitType.Rotation, SpecTypeId.Rotation);
            _twoSidedDictionary.Add(RevitUnitType.SectionArea, SpecTypeId.SectionArea);
            _twoSidedDictionary.Add(RevitUnitType.SectionDimension, SpecTypeId.SectionDimension);
            _twoSidedDictionary.Add(RevitUnitType.SectionModulus, SpecTypeId.SectionModulus);
            _twoSidedDictionary.Add(RevitUnitType.SectionProperty, SpecTypeId.SectionProperty);
            _twoSidedDictionary.Add(RevitUnitType.StructuralVelocity, SpecTypeId.StructuralVelocity);
            _twoSidedDictionary.Add(RevitUnitType.WarpingConstant, SpecTypeId.WarpingConstant);
            _twoSidedDictionary.Add(RevitUnitType.Weight, SpecTypeId.Weight);
            _twoSidedDictionary.Add(RevitUnitType.WeightPerUnitLength, SpecTypeId.WeightPerUnitLength);
            // Material and thermal properties, pipe dimensions and temperature differences for
            // each discipline.
            _twoSidedDictionary.Add(RevitUnitType.ThermalConductivity, SpecTypeId.ThermalConductivity);
            _twoSidedDictionary.Add(RevitUnitType.SpecificHeat, SpecTypeId.SpecificHeat);
            _twoSidedDictionary.Add(RevitUnitType.SpecificHeatOfVaporization, SpecTypeId.SpecificHeatOfVaporization);
            _twoSidedDictionary.Add(RevitUnitType.Permeability, SpecTypeId.Permeability);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalResistivity, SpecTypeId.ElectricalResistivity);
            _twoSidedDictionary.Add(RevitUnitType.MassDensity, SpecTypeId.MassDensity);
            _twoSidedDictionary.Add(RevitUnitType.MassPerUnitArea, SpecTypeId.MassPerUnitArea);
            _twoSidedDictionary.Add(RevitUnitType.PipeDimension, SpecTypeId.PipeDimension);
            _twoSidedDictionary.Add(RevitUnitType.PipingMass, SpecTypeId.PipingMass);
            _twoSidedDictionary.Add(RevitUnitType.PipeMassPerUnitLength, SpecTypeId.PipeMassPerUnitLength);
            _twoSidedDictionary.Add(RevitUnitType.HvacTemperatureDifference, SpecTypeId.HvacTemperatureDifference);
            _twoSidedDictionary.Add(RevitUnitType.PipingTemperatureDifference, SpecTypeId.PipingTemperatureDifference);
            _twoSidedDictionary.Add(RevitUnitType.ElectricalTemperatureDifference,
                SpecTypeId.ElectricalTemperatureDifference);
            // None is given a freshly constructed ForgeTypeId rather than a SpecTypeId member.
            // Because it is also a reverse key, it must not be equal to any other spec identifier
            // in the table, or the fill throws.
            _twoSidedDictionary.Add(RevitUnitType.None, new ForgeTypeId());
            // Custom maps to SpecTypeId.Custom. It is listed last, but its position has no effect
            // on lookups.
            _twoSidedDictionary.Add(RevitUnitType.Custom, SpecTypeId.Custom);
        }
    }
}
