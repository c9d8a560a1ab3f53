/*
 * Translates between the program's own RevitDisplayUnitType enumeration and the Revit API's
 * ForgeTypeId unit identifiers, in both directions. A single instance, created lazily behind the
 * static Instance property, fills one two-sided table of enum-and-id pairs in its constructor.
 * Both public conversion methods then only read that same table. Going from enum to id,
 * CANDLEPOWER is answered directly before the table is consulted, and every other member is looked
 * up. Going from id to enum, the argument first passes a null guard and is then looked up on the
 * other side of the same table, so the two directions agree as long as each pair stays unique.
 */
using System;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization
{
    /// <summary>
    /// Sealed and with a private constructor, so the only instance is the one created by the lazy
    /// factory behind Instance.
    /// </summary>
    internal sealed class RevitDisplayUnitTypeConverter
    {
        /// <summary>
        /// Holds every enum-and-id pair the converter knows about. It is filled once in the
        /// constructor and only read after that, so both lookup directions share one source of
        /// truth. Field initializers run before the constructor body, which is why FillDictionary
        /// can add to this table straight away without a null check.
        /// </summary>
        private readonly TwoSidedDictionary<RevitDisplayUnitType, ForgeTypeId> _twoSidedDictionary =
            new TwoSidedDictionary<RevitDisplayUnitType, ForgeTypeId>();


        #region Constructor

        /// <summary>
        /// Private so outside code has to go through Instance. The lazy factory at the bottom of
        /// the class is the only place that calls it.
        /// </summary>
        private RevitDisplayUnitTypeConverter()
        {
            // The table must be complete before any conversion runs. Filling it here means that
            // once Instance has returned, no conversion method can see a partly built map.
            FillDictionary();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Reading Value runs the factory on the first access only, and later reads return the same
        /// object. With the default Lazy&lt;T&gt; constructor that takes a factory, creation
        /// happens at most once even when several threads hit the first access together, so the
        /// table is filled a single time.
        /// </summary>
        public static RevitDisplayUnitTypeConverter Instance => _instance.Value;

        #endregion


        #region Methods

        /// <summary>
        /// Maps a display unit enum member to its ForgeTypeId. For example, METERS falls through to
        /// the table and comes back as UnitTypeId.Meters, and DECIMAL_FEET_AND_FRACTIONAL_INCHES
        /// comes back as UnitTypeId.FeetFractionalInches. The input is an enum value, so it can
        /// never be null. It can, however, be a member with no pair in the table, and what happens
        /// then is decided by the dictionary's Get.
        /// </summary>
        public ForgeTypeId ToUnitTypeId(RevitDisplayUnitType displayUnitType)
        {
            // The switch is checked before any lookup. CANDLEPOWER has no entry in FillDictionary,
            // so it is answered here with a newly constructed ForgeTypeId built with no arguments,
            // the same kind of value that is paired with Undefined. Every other member, Undefined
            // included, goes to the table.
            return displayUnitType switch
            {
                RevitDisplayUnitType.CANDLEPOWER => new ForgeTypeId(),

                _ => _twoSidedDictionary.Get(displayUnitType)
            };
        }

        /// <summary>
        /// Reverse direction of ToUnitTypeId, reading the id side of the same table. For example,
        /// UnitTypeId.Feet returns DECIMAL_FEET and UnitTypeId.FractionalInches returns
        /// FRACTIONAL_INCHES. CANDLEPOWER can never come back from this method because no pair in
        /// the table holds it, so a round trip that starts at CANDLEPOWER does not end there.
        /// </summary>
        public RevitDisplayUnitType ToRevitDisplayUnitType(ForgeTypeId unitTypeId)
        {
            // The null check runs before any lookup, so a null id is handled by the guard helper
            // and never handed to the dictionary.
            Guard.ThrowIf.Argument.IsNull(unitTypeId, nameof(unitTypeId));

            // An id with no pair in the table, such as one for a unit not listed in
            // FillDictionary, is left to the dictionary's Get to handle.
            return _twoSidedDictionary.Get(unitTypeId);
        }

        #endregion


        #region Support methods

        /// <summary>
        /// Declares every supported pair, one Add per enum member. Lookups run both ways, so an
        /// enum member or a UnitTypeId listed twice would give one direction two candidates. Any
        /// new pair therefore needs both of its halves to be unique within this list. A member that
        /// is not added here has no conversion in either direction, with the one exception of
        /// CANDLEPOWER, which ToUnitTypeId handles itself.
        /// </summary>
        private void FillDictionary()
        {
            // Undefined is paired with a freshly built ForgeTypeId that takes no arguments, rather
            // than with a named UnitTypeId entry. The reverse lookup therefore returns Undefined
            // for whatever id the dictionary treats as equal to this one.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Undefined, new ForgeTypeId());
            // Length units. Pairs are set by these lines, not by matching names: DECIMAL_FEET maps
            // to UnitTypeId.Feet and DECIMAL_INCHES maps to UnitTypeId.Inches. The fractional
            // formats keep ids of their own, so decimal feet and feet-with-fractional-inches
            // convert to different ids.
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS, UnitTypeId.Meters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CENTIMETERS, UnitTypeId.Centimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLIMETERS, UnitTypeId.Millimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DECIMAL_FEET, UnitTypeId.Feet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DECIMAL_FEET_AND_FRACTIONAL_INCHES, UnitTypeId.FeetFractionalInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FRACTIONAL_INCHES, UnitTypeId.FractionalInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DECIMAL_INCHES, UnitTypeId.Inches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.ACRES, UnitTypeId.Acres);
            _twoSidedDictionary.Add(RevitDisplayUnitType.HECTARES, UnitTypeId.Hectares);
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS_AND_CENTIMETERS, UnitTypeId.MetersCentimeters);
            // Volume and area entries pair with ids of the same name. For example, the reverse
            // lookup of UnitTypeId.SquareMeters gives SQUARE_METERS.
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_YARDS, UnitTypeId.CubicYards);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_FEET, UnitTypeId.SquareFeet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_METERS, UnitTypeId.SquareMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_FEET, UnitTypeId.CubicFeet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_METERS, UnitTypeId.CubicMeters);
            // Two angle display styles: DEGREES_AND_DECIMAL_DEGREES pairs with plain
            // UnitTypeId.Degrees and DEGREES_AND_MINUTES pairs with DegreesMinutes. Because their
            // ids differ, the two styles stay distinguishable in both directions.
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEGREES_AND_DECIMAL_DEGREES, UnitTypeId.Degrees);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEGREES_AND_MINUTES, UnitTypeId.DegreesMinutes);
            // General, FIXED and PERCENTAGE are number formats rather than physical units, yet
            // they sit in the same table and convert like any other pair.
            _twoSidedDictionary.Add(RevitDisplayUnitType.General, UnitTypeId.General);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FIXED, UnitTypeId.Fixed);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PERCENTAGE, UnitTypeId.Percentage);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_INCHES, UnitTypeId.SquareInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_CENTIMETERS, UnitTypeId.SquareCentimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_MILLIMETERS, UnitTypeId.SquareMillimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_INCHES, UnitTypeId.CubicInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_CENTIMETERS, UnitTypeId.CubicCentimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_MILLIMETERS, UnitTypeId.CubicMillimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LITERS, UnitTypeId.Liters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.US_GALLONS, UnitTypeId.UsGallons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_PER_CUBIC_METER, UnitTypeId.KilogramsPerCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS_PER_CUBIC_FOOT, UnitTypeId.PoundsMassPerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS_PER_CUBIC_INCH, UnitTypeId.PoundsMassPerCubicInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS, UnitTypeId.BritishThermalUnits);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CALORIES, UnitTypeId.Calories);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOCALORIES, UnitTypeId.Kilocalories);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JOULES, UnitTypeId.Joules);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOWATT_HOURS, UnitTypeId.KilowattHours);
            _twoSidedDictionary.Add(RevitDisplayUnitType.THERMS, UnitTypeId.Therms);
            // The enum name mentions no temperature, but the id paired here is the 60 °F
            // inches-of-water-per-100-feet variant. Converting this member returns that specific
            // reference id, and looking up that id returns this member.
            _twoSidedDictionary.Add(RevitDisplayUnitType.INCHES_OF_WATER_OVER_100_FEET_OF_PIPE, UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PASCALS_PER_METER, UnitTypeId.PascalsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS, UnitTypeId.Watts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOWATTS, UnitTypeId.Kilowatts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_SECOND, UnitTypeId.BritishThermalUnitsPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_HOUR, UnitTypeId.BritishThermalUnitsPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CALORIES_PER_SECOND, UnitTypeId.CaloriesPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOCALORIES_PER_SECOND, UnitTypeId.KilocaloriesPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS_PER_SQUARE_FOOT, UnitTypeId.WattsPerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS_PER_SQUARE_METER, UnitTypeId.WattsPerSquareMeter);
            // Like the pipe-friction entry above, plain INCHES_OF_WATER resolves to the 60 °F
            // reference id. INCHES_OF_MERCURY, a few lines further down, resolves to the 32 °F
            // reference id.
            _twoSidedDictionary.Add(RevitDisplayUnitType.INCHES_OF_WATER, UnitTypeId.InchesOfWater60DegreesFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PASCALS, UnitTypeId.Pascals);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOPASCALS, UnitTypeId.Kilopascals);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MEGAPASCALS, UnitTypeId.Megapascals);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_FORCE_PER_SQUARE_INCH, UnitTypeId.PoundsForcePerSquareInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INCHES_OF_MERCURY, UnitTypeId.InchesOfMercury32DegreesFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLIMETERS_OF_MERCURY, UnitTypeId.MillimetersOfMercury);
            _twoSidedDictionary.Add(RevitDisplayUnitType.ATMOSPHERES, UnitTypeId.Atmospheres);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BARS, UnitTypeId.Bars);
            // Absolute temperatures. These four are separate from the *_INTERVAL members near the
            // end of the list, which have their own ids, so a temperature and a temperature
            // difference do not share an id in this table.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FAHRENHEIT, UnitTypeId.Fahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CELSIUS, UnitTypeId.Celsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KELVIN, UnitTypeId.Kelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RANKINE, UnitTypeId.Rankine);
            // Velocity, then volumetric flow. LITERS_PER_MINUTE is added much later in the list,
            // with its own id.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_PER_MINUTE, UnitTypeId.FeetPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS_PER_SECOND, UnitTypeId.MetersPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CENTIMETERS_PER_MINUTE, UnitTypeId.CentimetersPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_FEET_PER_MINUTE, UnitTypeId.CubicFeetPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LITERS_PER_SECOND, UnitTypeId.LitersPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_METERS_PER_SECOND, UnitTypeId.CubicMetersPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_METERS_PER_HOUR, UnitTypeId.CubicMetersPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.US_GALLONS_PER_MINUTE, UnitTypeId.UsGallonsPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.US_GALLONS_PER_HOUR, UnitTypeId.UsGallonsPerHour);
            // Electrical units. HERTZ and CYCLES_PER_SECOND stay two members with two distinct
            // ids, so each converts back to itself instead of collapsing into one member.
            _twoSidedDictionary.Add(RevitDisplayUnitType.AMPERES, UnitTypeId.Amperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOAMPERES, UnitTypeId.Kiloamperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLIAMPERES, UnitTypeId.Milliamperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.VOLTS, UnitTypeId.Volts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOVOLTS, UnitTypeId.Kilovolts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLIVOLTS, UnitTypeId.Millivolts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.HERTZ, UnitTypeId.Hertz);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CYCLES_PER_SECOND, UnitTypeId.CyclesPerSecond);
            // Lighting units. CANDLEPOWER is not among them, because it is answered by the switch
            // in ToUnitTypeId instead.
            _twoSidedDictionary.Add(RevitDisplayUnitType.LUX, UnitTypeId.Lux);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FOOTCANDLES, UnitTypeId.Footcandles);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FOOTLAMBERTS, UnitTypeId.Footlamberts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CANDELAS_PER_SQUARE_METER, UnitTypeId.CandelasPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CANDELAS, UnitTypeId.Candelas);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LUMENS, UnitTypeId.Lumens);
            _twoSidedDictionary.Add(RevitDisplayUnitType.VOLT_AMPERES, UnitTypeId.VoltAmperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOVOLT_AMPERES, UnitTypeId.KilovoltAmperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.HORSEPOWER, UnitTypeId.Horsepower);
            // Force units. The linear, area and moment families that follow repeat the same series
            // of newtons, dekanewtons, kilonewtons, meganewtons, kips, kilograms force, tonnes
            // force and pounds force, each paired with the id of the same name.
            _twoSidedDictionary.Add(RevitDisplayUnitType.NEWTONS, UnitTypeId.Newtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEKANEWTONS, UnitTypeId.Dekanewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTONS, UnitTypeId.Kilonewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MEGANEWTONS, UnitTypeId.Meganewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS, UnitTypeId.Kips);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_FORCE, UnitTypeId.KilogramsForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONNES_FORCE, UnitTypeId.TonnesForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_FORCE, UnitTypeId.PoundsForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NEWTONS_PER_METER, UnitTypeId.NewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEKANEWTONS_PER_METER, UnitTypeId.DekanewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTONS_PER_METER, UnitTypeId.KilonewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MEGANEWTONS_PER_METER, UnitTypeId.MeganewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS_PER_FOOT, UnitTypeId.KipsPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_FORCE_PER_METER, UnitTypeId.KilogramsForcePerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONNES_FORCE_PER_METER, UnitTypeId.TonnesForcePerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_FORCE_PER_FOOT, UnitTypeId.PoundsForcePerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NEWTONS_PER_SQUARE_METER, UnitTypeId.NewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEKANEWTONS_PER_SQUARE_METER, UnitTypeId.DekanewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTONS_PER_SQUARE_METER, UnitTypeId.KilonewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MEGANEWTONS_PER_SQUARE_METER, UnitTypeId.MeganewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS_PER_SQUARE_FOOT, UnitTypeId.KipsPerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_FORCE_PER_SQUARE_METER, UnitTypeId.KilogramsForcePerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONNES_FORCE_PER_SQUARE_METER, UnitTypeId.TonnesForcePerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_FORCE_PER_SQUARE_FOOT, UnitTypeId.PoundsForcePerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NEWTON_METERS, UnitTypeId.NewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEKANEWTON_METERS, UnitTypeId.DekanewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTON_METERS, UnitTypeId.KilonewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MEGANEWTON_METERS, UnitTypeId.MeganewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIP_FEET, UnitTypeId.KipFeet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAM_FORCE_METERS, UnitTypeId.KilogramForceMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONNE_FORCE_METERS, UnitTypeId.TonneForceMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUND_FORCE_FEET, UnitTypeId.PoundForceFeet);
            // Per-force and inverse-force quantities, such as METERS_PER_KILONEWTON and
            // INVERSE_KIPS, each paired with the id of the same name.
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS_PER_KILONEWTON, UnitTypeId.MetersPerKilonewton);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_PER_KIP, UnitTypeId.FeetPerKip);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_METERS_PER_KILONEWTON, UnitTypeId.SquareMetersPerKilonewton);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_FEET_PER_KIP, UnitTypeId.SquareFeetPerKip);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_METERS_PER_KILONEWTON, UnitTypeId.CubicMetersPerKilonewton);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_FEET_PER_KIP, UnitTypeId.CubicFeetPerKip);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INVERSE_KILONEWTONS, UnitTypeId.InverseKilonewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INVERSE_KIPS, UnitTypeId.InverseKips);
            // The feet-of-water entries resolve to the 39.2 °F reference ids, whereas the
            // inches-of-water entries above resolve to 60 °F ones.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_OF_WATER_OVER_100_FEET_OF_PIPE, UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_OF_WATER, UnitTypeId.FeetOfWater39_2DegreesFahrenheit);
            // Dynamic viscosity in SI, imperial and centipoise forms.
            _twoSidedDictionary.Add(RevitDisplayUnitType.PASCAL_SECONDS, UnitTypeId.PascalSeconds);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS_PER_FOOT_SECOND, UnitTypeId.PoundsMassPerFootSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CENTIPOISES, UnitTypeId.Centipoises);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_PER_SECOND, UnitTypeId.FeetPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS_PER_SQUARE_INCH, UnitTypeId.KipsPerSquareInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTONS_PER_CUBIC_METER, UnitTypeId.KilonewtonsPerCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_FORCE_PER_CUBIC_FOOT, UnitTypeId.PoundsForcePerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS_PER_CUBIC_INCH, UnitTypeId.KipsPerCubicInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INVERSE_DEGREES_FAHRENHEIT, UnitTypeId.InverseDegreesFahrenheit);
            // INVERSE_KELVINS is paired with UnitTypeId.InverseDegreesCelsius. The enum name and
            // the id name differ, and the conversion follows this line, not the names.
            _twoSidedDictionary.Add(RevitDisplayUnitType.INVERSE_KELVINS, UnitTypeId.InverseDegreesCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NEWTON_METERS_PER_METER, UnitTypeId.NewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DEKANEWTON_METERS_PER_METER, UnitTypeId.DekanewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTON_METERS_PER_METER, UnitTypeId.KilonewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MEGANEWTON_METERS_PER_METER, UnitTypeId.MeganewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIP_FEET_PER_FOOT, UnitTypeId.KipFeetPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAM_FORCE_METERS_PER_METER, UnitTypeId.KilogramForceMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONNE_FORCE_METERS_PER_METER, UnitTypeId.TonneForceMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUND_FORCE_FEET_PER_FOOT, UnitTypeId.PoundForceFeetPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS_PER_FOOT_HOUR, UnitTypeId.PoundsMassPerFootHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS_PER_INCH, UnitTypeId.KipsPerInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIPS_PER_CUBIC_FOOT, UnitTypeId.KipsPerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIP_FEET_PER_DEGREE, UnitTypeId.KipFeetPerDegree);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTON_METERS_PER_DEGREE, UnitTypeId.KilonewtonMetersPerDegree);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KIP_FEET_PER_DEGREE_PER_FOOT, UnitTypeId.KipFeetPerDegreePerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTON_METERS_PER_DEGREE_PER_METER, UnitTypeId.KilonewtonMetersPerDegreePerMeter);
            // Heat-transfer coefficients, then HVAC airflow per area.
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS_PER_SQUARE_METER_KELVIN, UnitTypeId.WattsPerSquareMeterKelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_HOUR_SQUARE_FOOT_DEGREE_FAHRENHEIT, UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_FEET_PER_MINUTE_SQUARE_FOOT, UnitTypeId.CubicFeetPerMinuteSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LITERS_PER_SECOND_SQUARE_METER, UnitTypeId.LitersPerSecondSquareMeter);
            // Slope and ratio formats. Each rise-over-run style, such as RISE_DIVIDED_BY_12_INCHES
            // versus RISE_DIVIDED_BY_1_FOOT, has its own id, so the chosen style survives a round
            // trip.
            _twoSidedDictionary.Add(RevitDisplayUnitType.RATIO_TO_10, UnitTypeId.RatioTo10);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RATIO_TO_12, UnitTypeId.RatioTo12);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SLOPE_DEGREES, UnitTypeId.SlopeDegrees);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RISE_DIVIDED_BY_12_INCHES, UnitTypeId.RiseDividedBy12Inches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RISE_DIVIDED_BY_1_FOOT, UnitTypeId.RiseDividedBy1Foot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RISE_DIVIDED_BY_1000_MILLIMETERS, UnitTypeId.RiseDividedBy1000Millimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS_PER_CUBIC_FOOT, UnitTypeId.WattsPerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS_PER_CUBIC_METER, UnitTypeId.WattsPerCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_HOUR_SQUARE_FOOT, UnitTypeId.BritishThermalUnitsPerHourSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_HOUR_CUBIC_FOOT, UnitTypeId.BritishThermalUnitsPerHourCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONS_OF_REFRIGERATION, UnitTypeId.TonsOfRefrigeration);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_FEET_PER_MINUTE_CUBIC_FOOT, UnitTypeId.CubicFeetPerMinuteCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LITERS_PER_SECOND_CUBIC_METER, UnitTypeId.LitersPerSecondCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUBIC_FEET_PER_MINUTE_TON_OF_REFRIGERATION, UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LITERS_PER_SECOND_KILOWATT, UnitTypeId.LitersPerSecondKilowatt);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_FEET_PER_TON_OF_REFRIGERATION, UnitTypeId.SquareFeetPerTonOfRefrigeration);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_METERS_PER_KILOWATT, UnitTypeId.SquareMetersPerKilowatt);
            // CURRENCY is not a physical unit but still converts like any other pair.
            _twoSidedDictionary.Add(RevitDisplayUnitType.CURRENCY, UnitTypeId.Currency);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LUMENS_PER_WATT, UnitTypeId.LumensPerWatt);
            // The enum name leaves out the 1000 found in the paired id,
            // SquareFeetPer1000BritishThermalUnitsPerHour. Callers converting this member get that
            // id.
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_FEET_PER_BRITISH_THERMAL_UNITS_PER_HOUR, UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTONS_PER_SQUARE_CENTIMETER, UnitTypeId.KilonewtonsPerSquareCentimeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NEWTONS_PER_SQUARE_MILLIMETER, UnitTypeId.NewtonsPerSquareMillimeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILONEWTONS_PER_SQUARE_MILLIMETER, UnitTypeId.KilonewtonsPerSquareMillimeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RISE_DIVIDED_BY_120_INCHES, UnitTypeId.RiseDividedBy120Inches);
            // MINUS_ONE_TO_RATIO pairs with UnitTypeId.OneToRatio, so the reverse lookup of
            // OneToRatio returns MINUS_ONE_TO_RATIO.
            _twoSidedDictionary.Add(RevitDisplayUnitType.MINUS_ONE_TO_RATIO, UnitTypeId.OneToRatio);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RISE_DIVIDED_BY_10_FEET, UnitTypeId.RiseDividedBy10Feet);
            // Thermal resistance and heat capacity units. The abbreviated enum name
            // HOURS_FOOT2_DEGREE_FAHRENHEIT_PER_BTU pairs with the fully spelled-out id.
            _twoSidedDictionary.Add(RevitDisplayUnitType.HOURS_FOOT2_DEGREE_FAHRENHEIT_PER_BTU, UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_METER_KELVINS_PER_WATT, UnitTypeId.SquareMeterKelvinsPerWatt);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_DEGREE_FAHRENHEIT, UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JOULES_PER_KELVIN, UnitTypeId.JoulesPerKelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOJOULES_PER_KELVIN, UnitTypeId.KilojoulesPerKelvin);
            // Mass members carry a _MASS suffix on the enum side that the ids do not, so
            // KILOGRAMS_MASS converts to UnitTypeId.Kilograms. Further down, US_TONNES_MASS and
            // US_TONNES_FORCE keep mass and force apart with separate ids.
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_MASS, UnitTypeId.Kilograms);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TONNES_MASS, UnitTypeId.Tonnes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS, UnitTypeId.PoundsMass);
            // Acceleration units.
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS_PER_SECOND_SQUARED, UnitTypeId.MetersPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOMETERS_PER_SECOND_SQUARED, UnitTypeId.KilometersPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INCHES_PER_SECOND_SQUARED, UnitTypeId.InchesPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_PER_SECOND_SQUARED, UnitTypeId.FeetPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILES_PER_SECOND_SQUARED, UnitTypeId.MilesPerSecondSquared);
            // Fourth and sixth powers, each in feet, inches, millimeters, centimeters and meters,
            // with one id per combination.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_TO_THE_FOURTH_POWER, UnitTypeId.FeetToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INCHES_TO_THE_FOURTH_POWER, UnitTypeId.InchesToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLIMETERS_TO_THE_FOURTH_POWER, UnitTypeId.MillimetersToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CENTIMETERS_TO_THE_FOURTH_POWER, UnitTypeId.CentimetersToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS_TO_THE_FOURTH_POWER, UnitTypeId.MetersToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FEET_TO_THE_SIXTH_POWER, UnitTypeId.FeetToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.INCHES_TO_THE_SIXTH_POWER, UnitTypeId.InchesToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLIMETERS_TO_THE_SIXTH_POWER, UnitTypeId.MillimetersToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CENTIMETERS_TO_THE_SIXTH_POWER, UnitTypeId.CentimetersToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.METERS_TO_THE_SIXTH_POWER, UnitTypeId.MetersToTheSixthPower);
            // Area per length, then mass per length.
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_FEET_PER_FOOT, UnitTypeId.SquareFeetPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_INCHES_PER_FOOT, UnitTypeId.SquareInchesPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_MILLIMETERS_PER_METER, UnitTypeId.SquareMillimetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_CENTIMETERS_PER_METER, UnitTypeId.SquareCentimetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SQUARE_METERS_PER_METER, UnitTypeId.SquareMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_PER_METER, UnitTypeId.KilogramsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS_PER_FOOT, UnitTypeId.PoundsMassPerFoot);
            // Angle units other than degrees, then angular velocity.
            _twoSidedDictionary.Add(RevitDisplayUnitType.RADIANS, UnitTypeId.Radians);
            _twoSidedDictionary.Add(RevitDisplayUnitType.GRADIANS, UnitTypeId.Gradians);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RADIANS_PER_SECOND, UnitTypeId.RadiansPerSecond);
            // Time durations, followed by road speeds in kilometers and miles per hour.
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILLISECONDS, UnitTypeId.Milliseconds);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SECONDS, UnitTypeId.Seconds);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MINUTES, UnitTypeId.Minutes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.HOURS, UnitTypeId.Hours);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOMETERS_PER_HOUR, UnitTypeId.KilometersPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MILES_PER_HOUR, UnitTypeId.MilesPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOJOULES, UnitTypeId.Kilojoules);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KILOGRAMS_PER_SQUARE_METER, UnitTypeId.KilogramsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.POUNDS_MASS_PER_SQUARE_FOOT, UnitTypeId.PoundsMassPerSquareFoot);
            // Thermal conductivity, specific heat, vapor permeance and electrical resistivity
            // units.
            _twoSidedDictionary.Add(RevitDisplayUnitType.WATTS_PER_METER_KELVIN, UnitTypeId.WattsPerMeterKelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JOULES_PER_GRAM_DEGREES_CELSIUS, UnitTypeId.JoulesPerGramDegreeCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JOULES_PER_GRAM, UnitTypeId.JoulesPerGram);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NANOGRAMS_PER_PASCAL_SECOND_SQUARE_METER, UnitTypeId.NanogramsPerPascalSecondSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.OHM_METERS, UnitTypeId.OhmMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_HOUR_FOOT_DEGREE_FAHRENHEIT, UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_POUND_DEGREE_FAHRENHEIT, UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BRITISH_THERMAL_UNITS_PER_POUND, UnitTypeId.BritishThermalUnitsPerPound);
            _twoSidedDictionary.Add(RevitDisplayUnitType.GRAINS_PER_HOUR_SQUARE_FOOT_INCH_MERCURY, UnitTypeId.GrainsPerHourSquareFootInchMercury);
            // PERMILLE and DECIMETERS come late in the list but are looked up the same way as the
            // earlier pairs.
            _twoSidedDictionary.Add(RevitDisplayUnitType.PERMILLE, UnitTypeId.PerMille);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DECIMETERS, UnitTypeId.Decimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JOULES_PER_KILOGRAM_DEGREE_CELSIUS, UnitTypeId.JoulesPerKilogramDegreeCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MICROMETERS_PER_METER_DEGREE_CELSIUS, UnitTypeId.MicrometersPerMeterDegreeCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MICROINCHES_PER_INCH_DEGREE_FAHRENHEIT, UnitTypeId.MicroinchesPerInchDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.US_TONNES_MASS, UnitTypeId.UsTonnesMass);
            _twoSidedDictionary.Add(RevitDisplayUnitType.US_TONNES_FORCE, UnitTypeId.UsTonnesForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LITERS_PER_MINUTE, UnitTypeId.LitersPerMinute);
            // Temperature intervals. Each has an id distinct from the absolute FAHRENHEIT,
            // CELSIUS, KELVIN and RANKINE entries above, so a difference in degrees and a reading
            // in degrees convert to different ids.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FAHRENHEIT_INTERVAL, UnitTypeId.FahrenheitInterval);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CELSIUS_INTERVAL, UnitTypeId.CelsiusInterval);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KELVIN_INTERVAL, UnitTypeId.KelvinInterval);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RANKINE_INTERVAL, UnitTypeId.RankineInterval);
            // CUSTOM is the last pair added and maps to UnitTypeId.Custom like an ordinary unit.
            _twoSidedDictionary.Add(RevitDisplayUnitType.CUSTOM, UnitTypeId.Custom);
        }

        #endregion


        #region Nested types

        /// <summary>
        /// Declared after the methods, which does not matter: the Instance getter only reads this
        /// static field when it is called, and by then static initialization has run. The factory
        /// lambda calls the private constructor, so the table is filled on the first Instance
        /// access rather than when the type is loaded.
        /// </summary>
        private static readonly Lazy<RevitDisplayUnitTypeConverter> _instance = new Lazy<RevitDisplayUnitTypeConverter>(
            () => new RevitDisplayUnitTypeConverter());

        #endregion
    }
}
