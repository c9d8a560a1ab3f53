/*
 * Provides static From... factories that turn a number given in a named unit into a value object
 * held in the base SI unit, and ValueIn... readers that turn it back. Each nested class serves one
 * value object. Conversions multiply or divide by factors from ValueObjectsConstants, so a From
 * and its matching ValueIn undo each other up to floating rounding. Some readers take a nullable
 * argument and run a Guard null check before unwrapping it. The three scalar classes instead offer
 * TryCreate, which checks the range first and reports the result through its bool, and
 * CreateOrThrow, which passes the number straight to the constructor.
 */
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Each nested class has the same name as the value object it serves, so inside this class that
/// name means the nested class. That is why every value object type is written with the
/// InternationalSystemOfUnits prefix. Callers write ValueObjectsAccess.Meter.FromMillimeter and
/// similar.
/// </summary>
public static class ValueObjectsAccess
{
    /// <summary>
    /// PublicAPI tells the JetBrains analyzer the class is used from outside, so it is not reported
    /// as unused. MustUseReturnValue on the methods makes the analyzer warn when a result is
    /// discarded.
    /// </summary>
    [PublicAPI]
    public static class Ampere
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Ampere FromAmpere(double value) =>
            new InternationalSystemOfUnits.Ampere(value);
        
        [MustUseReturnValue]
        public static double ValueInAmpere(InternationalSystemOfUnits.Ampere ampere) => ampere.Value;
    }

    [PublicAPI]
    public static class CandelaPerSquareMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.CandelaPerSquareMeter FromCandelaPerSquareMeter(double value) =>
            new InternationalSystemOfUnits.CandelaPerSquareMeter(value);
        
        [MustUseReturnValue]
        public static double ValueInCandelaPerSquareMeter(
            InternationalSystemOfUnits.CandelaPerSquareMeter candelaPerSquareMeter
        ) => candelaPerSquareMeter.Value;
    }

    [PublicAPI]
    public static class ConventionalUnits
    {
        /// <summary>
        /// Unlike the other units, this one takes and returns decimal. With no conversion factor,
        /// the number goes in and comes out unchanged, with no binary floating rounding.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.ConventionalUnits FromConventionalUnits(decimal value) =>
            new InternationalSystemOfUnits.ConventionalUnits(value);

        [MustUseReturnValue]
        public static decimal ValueInConventionalUnits(InternationalSystemOfUnits.ConventionalUnits conventionalUnits) =>
            conventionalUnits.Value;
    }

    [PublicAPI]
    public static class CubicMeter
    {
        /// <summary>
        /// Pure also warns on an ignored result, like MustUseReturnValue elsewhere, and
        /// additionally tells the analyzer these calls have no side effects.
        /// </summary>
        [Pure]
        public static InternationalSystemOfUnits.CubicMeter FromCubicMeter(double value) =>
            new InternationalSystemOfUnits.CubicMeter(value);
        
        /// <summary>
        /// Divides by the 1,000,000,000 cubic millimetres in a cubic metre, e.g. 2,500,000 mm³ /
        /// 1,000,000,000 = 0.0025 m³. The int constant is promoted to double, so this is floating
        /// division.
        /// </summary>
        [Pure]
        public static InternationalSystemOfUnits.CubicMeter FromCubicMillimeter(double value) =>
            new InternationalSystemOfUnits.CubicMeter(
                value / ValueObjectsConstants.CubicMillimeterInCubicMeter
            );

        [Pure]
        public static double ValueInCubicMeter(InternationalSystemOfUnits.CubicMeter cubicMeter) => cubicMeter.Value;
        
        /// <summary>
        /// The inverse of FromCubicMillimeter, e.g. 0.0025 m³ * 1,000,000,000 = 2,500,000 mm³.
        /// </summary>
        [Pure]
        public static double ValueInCubicMillimeter(InternationalSystemOfUnits.CubicMeter cubicMeter) =>
            cubicMeter.Value * ValueObjectsConstants.CubicMillimeterInCubicMeter;
    }
    
    [PublicAPI]
    public static class CubicMeterPerSecond
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.CubicMeterPerSecond FromCubicMeterPerSecond(double value) =>
            new InternationalSystemOfUnits.CubicMeterPerSecond(value);

        /// <summary>
        /// The stored unit is per second, so an hourly rate is divided by 3600, e.g. 7200 m³/h /
        /// 3600 = 2 m³/s.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.CubicMeterPerSecond FromCubicMeterPerHour(double value) =>
            new InternationalSystemOfUnits.CubicMeterPerSecond(
                value / ValueObjectsConstants.SecondInHour
            );
        
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.CubicMeterPerSecond FromCubicMillimeterPerSecond(double value) =>
            new InternationalSystemOfUnits.CubicMeterPerSecond(
                value / ValueObjectsConstants.CubicMillimeterInCubicMeter
            );
        
        /// <summary>
        /// Applies both divisions in turn, volume first and then time, e.g. 3,600,000,000,000 mm³/h
        /// / 1,000,000,000 / 3600 = 1 m³/s.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.CubicMeterPerSecond FromCubicMillimeterPerHour(double value) =>
            new InternationalSystemOfUnits.CubicMeterPerSecond(
                value / ValueObjectsConstants.CubicMillimeterInCubicMeter /
                ValueObjectsConstants.SecondInHour
            );
        
        [MustUseReturnValue]
        public static double ValueInCubicMeterPerSecond(InternationalSystemOfUnits.CubicMeterPerSecond cubicMeterPerSecond) =>
            cubicMeterPerSecond.Value;

        /// <summary>
        /// The inverse of FromCubicMeterPerHour, e.g. 2 m³/s * 3600 = 7200 m³/h.
        /// </summary>
        [MustUseReturnValue]
        public static double ValueInCubicMeterPerHour(InternationalSystemOfUnits.CubicMeterPerSecond cubicMeterPerSecond) =>
            cubicMeterPerSecond.Value * ValueObjectsConstants.SecondInHour;
        
        [MustUseReturnValue]
        public static double ValueInCubicMillimeterPerSecond(InternationalSystemOfUnits.CubicMeterPerSecond cubicMeterPerSecond) =>
            cubicMeterPerSecond.Value * ValueObjectsConstants.CubicMillimeterInCubicMeter;
        
        /// <summary>
        /// Evaluates left to right starting from the double Value, so both int constants are
        /// promoted and multiplied as doubles. There is no int overflow even though the combined
        /// factor is 3.6e12.
        /// </summary>
        [MustUseReturnValue]
        public static double ValueInCubicMillimeterPerHour(InternationalSystemOfUnits.CubicMeterPerSecond cubicMeterPerSecond) =>
            cubicMeterPerSecond.Value * ValueObjectsConstants.SecondInHour *
            ValueObjectsConstants.CubicMillimeterInCubicMeter;
    }

    [PublicAPI]
    public static class Kelvin
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Kelvin FromKelvin(double value) =>
            new InternationalSystemOfUnits.Kelvin(value);
        
        /// <summary>
        /// Adds the 273.15 offset to move from Celsius to the stored Kelvin, e.g. 25 °C + 273.15 =
        /// 298.15 K. Only an offset is applied, because the two scales have the same degree size.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Kelvin FromCelsius(double value) =>
            new InternationalSystemOfUnits.Kelvin(
                value + ValueObjectsConstants.KelvinToCelsius
            );

        [MustUseReturnValue]
        public static double ValueInKelvin(InternationalSystemOfUnits.Kelvin kelvin) => kelvin.Value;
        
        /// <summary>
        /// Subtracts the same offset, so 298.15 K gives 25 °C, and 0 K gives -273.15 °C.
        /// </summary>
        [MustUseReturnValue]
        public static double ValueInCelsius(InternationalSystemOfUnits.Kelvin kelvin) => 
            kelvin.Value - ValueObjectsConstants.KelvinToCelsius;
    }

    [PublicAPI]
    public static class Kilogram
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Kilogram FromKilogram(double value) =>
            new InternationalSystemOfUnits.Kilogram(value);
        
        /// <summary>
        /// Converts to the stored kilograms by dividing by 1000, e.g. 2500 g / 1000 = 2.5 kg.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Kilogram FromGram(double value) =>
            new InternationalSystemOfUnits.Kilogram(
                value / ValueObjectsConstants.GramInKilogram
            );

        [MustUseReturnValue]
        public static double ValueInKilogram(InternationalSystemOfUnits.Kilogram kilogram) => kilogram.Value;
        
        [MustUseReturnValue]
        public static double ValueInGram(InternationalSystemOfUnits.Kilogram kilogram) => 
            kilogram.Value * ValueObjectsConstants.GramInKilogram;
    }

    [PublicAPI]
    public static class KilogramPerCubicMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.KilogramPerCubicMeter 
            FromKilogramPerCubicMeter(double value) =>
            new InternationalSystemOfUnits.KilogramPerCubicMeter(value);

        /// <summary>
        /// This reader, like the other readers below that take a nullable value object, accepts a
        /// nullable argument and calls the Guard before touching it.
        /// </summary>
        [MustUseReturnValue]
        public static double ValueInKilogramPerCubicMeter(
            InternationalSystemOfUnits.KilogramPerCubicMeter? kilogramPerCubicMeter
        )
        {
            Guard.ThrowIf.Argument.IsNull(kilogramPerCubicMeter, nameof(kilogramPerCubicMeter));

            // The first .Value unwraps the nullable and the second reads the stored number. The !
            // only silences the compiler's nullable warning; it performs no check of its own.
            return kilogramPerCubicMeter!.Value.Value;
        }
    }

    [PublicAPI]
    public static class KilogramPerMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.KilogramPerMeter FromKilogramPerMeter(double value) =>
            new InternationalSystemOfUnits.KilogramPerMeter(value);

        /// <summary>
        /// Only the mass part changes, e.g. 500 g/m / 1000 = 0.5 kg/m.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.KilogramPerMeter FromGramPerMeter(double value) =>
            new InternationalSystemOfUnits.KilogramPerMeter(
                value / ValueObjectsConstants.GramInKilogram
            );
        
        /// <summary>
        /// A per-millimetre density multiplies up to per metre, because one metre holds 1000
        /// millimetres, e.g. 0.002 kg/mm * 1000 = 2 kg/m.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.KilogramPerMeter FromKilogramPerMillimeter(double value) =>
            new InternationalSystemOfUnits.KilogramPerMeter(
                value * ValueObjectsConstants.MillimeterInMeter
            );

        [MustUseReturnValue]
        public static double ValueInKilogramPerMeter(InternationalSystemOfUnits.KilogramPerMeter? kilogramPerMeter)
        {
            Guard.ThrowIf.Argument.IsNull(kilogramPerMeter, nameof(kilogramPerMeter));
            
            return kilogramPerMeter!.Value.Value;
        }
        
        [MustUseReturnValue]
        public static double ValueInGramPerMeter(InternationalSystemOfUnits.KilogramPerMeter? kilogramPerMeter)
        {
            Guard.ThrowIf.Argument.IsNull(kilogramPerMeter, nameof(kilogramPerMeter));

            // The inverse of FromGramPerMeter, e.g. 0.5 kg/m * 1000 = 500 g/m.
            return kilogramPerMeter!.Value.Value * ValueObjectsConstants.GramInKilogram;
        }
        
        [MustUseReturnValue]
        public static double ValueInKilogramPerMillimeter(
            InternationalSystemOfUnits.KilogramPerMeter? kilogramPerMeter
        )
        {
            Guard.ThrowIf.Argument.IsNull(kilogramPerMeter, nameof(kilogramPerMeter));
            
            // The inverse of FromKilogramPerMillimeter, so it divides, e.g. 2 kg/m / 1000 = 0.002
            // kg/mm.
            return kilogramPerMeter!.Value.Value / ValueObjectsConstants.MillimeterInMeter;
        }
    }

    [PublicAPI]
    public static class Lumen
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Lumen FromLumen(double value) =>
            new InternationalSystemOfUnits.Lumen(value);

        [MustUseReturnValue]
        public static double ValueInLumen(InternationalSystemOfUnits.Lumen lumen) => lumen.Value;
    }

    [PublicAPI]
    public static class Meter
    {
        /// <summary>
        /// AggressiveInlining asks the JIT to inline these small converters into their callers.
        /// Only the Meter methods carry this hint.
        /// </summary>
        [MustUseReturnValue]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static InternationalSystemOfUnits.Meter FromMeter(double value) =>
            new InternationalSystemOfUnits.Meter(value);

        /// <summary>
        /// Divides by 1000, e.g. 1500 mm / 1000 = 1.5 m.
        /// </summary>
        [MustUseReturnValue]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static InternationalSystemOfUnits.Meter FromMillimeter(double value) =>
            new InternationalSystemOfUnits.Meter(
                value / ValueObjectsConstants.MillimeterInMeter
            );
        
        [MustUseReturnValue]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double ValueInMeter(
            InternationalSystemOfUnits.Meter meter
        ) => meter.Value;
        
        /// <summary>
        /// The inverse of FromMillimeter, e.g. 1.5 m * 1000 = 1500 mm.
        /// </summary>
        [MustUseReturnValue]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double ValueInMillimeter(
            InternationalSystemOfUnits.Meter meter
        ) => meter.Value * ValueObjectsConstants.MillimeterInMeter;
    }
    
    [PublicAPI]
    public static class MeterPerSecond
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.MeterPerSecond FromMeterPerSecond(double value) =>
            new InternationalSystemOfUnits.MeterPerSecond(value);

        /// <summary>
        /// Scales kilometres to metres first and then hours to seconds, e.g. 90 km/h * 1000 / 3600
        /// = 25 m/s.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.MeterPerSecond FromKilometerPerHour(double value) =>
            new InternationalSystemOfUnits.MeterPerSecond(
                value * ValueObjectsConstants.MeterInKilometer /
                ValueObjectsConstants.SecondInHour
            );
        
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.MeterPerSecond FromMeterPerHour(double value) =>
            new InternationalSystemOfUnits.MeterPerSecond(
                value / ValueObjectsConstants.SecondInHour
            );
        
        /// <summary>
        /// Only the distance changes, e.g. 0.5 km/s * 1000 = 500 m/s.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.MeterPerSecond FromKilometerPerSecond(double value) =>
            new InternationalSystemOfUnits.MeterPerSecond(
                value * ValueObjectsConstants.MeterInKilometer
            );
        
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.MeterPerSecond FromMillimeterPerSecond(double value) =>
            new InternationalSystemOfUnits.MeterPerSecond(
                value / ValueObjectsConstants.MillimeterInMeter
            );
        
        /// <summary>
        /// Divides for distance and then for time, e.g. 3,600,000 mm/h / 1000 / 3600 = 1 m/s.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.MeterPerSecond FromMillimeterPerHour(double value) =>
            new InternationalSystemOfUnits.MeterPerSecond(
                value / ValueObjectsConstants.MillimeterInMeter /
                ValueObjectsConstants.SecondInHour
            );
        
        [MustUseReturnValue]
        public static double ValueInMeterPerSecond(
            InternationalSystemOfUnits.MeterPerSecond meterPerSecond
        ) => meterPerSecond.Value;
        
        /// <summary>
        /// The inverse of FromKilometerPerHour, multiplying by seconds first and then dividing by
        /// metres, e.g. 25 m/s * 3600 / 1000 = 90 km/h.
        /// </summary>
        [MustUseReturnValue]
        public static double ValueInKilometerPerHour(
            InternationalSystemOfUnits.MeterPerSecond meterPerSecond
        ) => meterPerSecond.Value * ValueObjectsConstants.SecondInHour /
             ValueObjectsConstants.MeterInKilometer;

        [MustUseReturnValue]
        public static double ValueInKilometerPerSecond(
            InternationalSystemOfUnits.MeterPerSecond meterPerSecond
        ) => meterPerSecond.Value / ValueObjectsConstants.MeterInKilometer;
        
        [MustUseReturnValue]
        public static double ValueInMeterPerHour(
            InternationalSystemOfUnits.MeterPerSecond meterPerSecond
        ) => meterPerSecond.Value * ValueObjectsConstants.SecondInHour;
        
        /// <summary>
        /// Both factors grow the number and are applied as doubles, e.g. 1 m/s * 3600 * 1000 =
        /// 3,600,000 mm/h.
        /// </summary>
        [MustUseReturnValue]
        public static double ValueInMillimeterPerHour(
            InternationalSystemOfUnits.MeterPerSecond meterPerSecond
        ) => meterPerSecond.Value * ValueObjectsConstants.SecondInHour *
             ValueObjectsConstants.MillimeterInMeter;
        
        [MustUseReturnValue]
        public static double ValueInMillimeterPerSecond(
            InternationalSystemOfUnits.MeterPerSecond meterPerSecond
        ) => meterPerSecond.Value * ValueObjectsConstants.MillimeterInMeter;
    }
    
    [PublicAPI]
    public static class Month
    {
        /// <summary>
        /// Month holds an int, so no conversion or rounding is involved.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Month FromMonth(int value) =>
            new InternationalSystemOfUnits.Month(value);

        [MustUseReturnValue]
        public static int ValueInMonth(InternationalSystemOfUnits.Month month) => month.Value;
    }
    
    [PublicAPI]
    public static class NonNegativeScalar
    {
        /// <summary>
        /// The caller must check the returned bool before using scalar. On failure scalar holds the
        /// default value, not a validated one.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(
            double value, 
            out InternationalSystemOfUnits.NonNegativeScalar scalar
        )
        {
            // Acceptance is decided entirely by the IsValidNotNegativeMeasure extension from
            // Galmeria.Extensions. The constructor is reached only when that check passes.
            if (!value.IsValidNotNegativeMeasure())
            {
            	scalar = default;
            	return false;
            }

            scalar = new InternationalSystemOfUnits.NonNegativeScalar(value);
            return true;
        }

        /// <summary>
        /// Unlike TryCreate, this runs no range check here and hands the number directly to the
        /// constructor.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.NonNegativeScalar CreateOrThrow(double value) => 
            new InternationalSystemOfUnits.NonNegativeScalar(value);
    }

    [PublicAPI]
    public static class Ohm
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Ohm FromOhm(double value) =>
            new InternationalSystemOfUnits.Ohm(value);

        [MustUseReturnValue]
        public static double ValueInOhm(InternationalSystemOfUnits.Ohm ohm) => ohm.Value;
    }

    [PublicAPI]
    public static class OhmPerMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.OhmPerMeter FromOhmPerMeter(double value) =>
            new InternationalSystemOfUnits.OhmPerMeter(value);

        [MustUseReturnValue]
        public static double ValueInOhmPerMeter(InternationalSystemOfUnits.OhmPerMeter ohmPerMeter) =>
            ohmPerMeter.Value;
    }

    [PublicAPI]
    public static class Pascal
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Pascal FromPascal(double value) =>
            new InternationalSystemOfUnits.Pascal(value);

        [MustUseReturnValue]
        public static double ValueInPascal(InternationalSystemOfUnits.Pascal pascal) => pascal.Value;
    }
    
    [PublicAPI]
    public static class PascalPerMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.PascalPerMeter FromPascalPerMeter(double value) =>
            new InternationalSystemOfUnits.PascalPerMeter(value);

        [MustUseReturnValue]
        public static double ValueInPascalPerMeter(InternationalSystemOfUnits.PascalPerMeter pascalPerMeter) =>
            pascalPerMeter.Value;
    }

    [PublicAPI]
    public static class PascalSecond
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.PascalSecond FromPascalSecond(double value) =>
            new InternationalSystemOfUnits.PascalSecond(value);

        [MustUseReturnValue]
        public static double ValueInPascalSecond(InternationalSystemOfUnits.PascalSecond pascalSecond) =>
            pascalSecond.Value;
    }

    [PublicAPI]
    public static class PositiveScalar
    {
        [MustUseReturnValue]
        public static bool TryCreate(double value, out InternationalSystemOfUnits.PositiveScalar scalar)
        {
            // The conditions short-circuit, so Less runs only for numbers that pass
            // IsValidMeasure. The number is then compared against PositiveScalar.MinValue, cast to
            // double, with 0.0 as the extra argument. A value below that bound makes TryCreate
            // return false with a default scalar.
            if (!value.IsValidMeasure() || value.Less((double)InternationalSystemOfUnits.PositiveScalar.MinValue, 0.0))
            {
            	scalar = default;
            	return false;
            }

            scalar = new InternationalSystemOfUnits.PositiveScalar(value);
            return true;
        }

        /// <summary>
        /// Skips both TryCreate checks and calls the constructor directly.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.PositiveScalar CreateOrThrow(double value) => 
            new InternationalSystemOfUnits.PositiveScalar(value);
    }

    [PublicAPI]
    public static class Radian
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Radian FromRadian(double value) =>
            new InternationalSystemOfUnits.Radian(value);

        /// <summary>
        /// Multiplies by π/180, e.g. 180° * π/180 = π rad and 90° gives π/2.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Radian FromDegree(double value) =>
            new InternationalSystemOfUnits.Radian(
                value * ValueObjectsConstants.RadianInDegree
            );
        
        [MustUseReturnValue]
        public static double ValueInRadian(InternationalSystemOfUnits.Radian? radian)
        {
            Guard.ThrowIf.Argument.IsNull(radian, nameof(radian));
            
            return radian!.Value.Value;
        }
        
        [MustUseReturnValue]
        public static double ValueInDegree(InternationalSystemOfUnits.Radian? radian)
        {
            Guard.ThrowIf.Argument.IsNull(radian, nameof(radian));
            
            // The inverse of FromDegree, dividing by π/180, so π rad gives 180°. The result can
            // differ from the exact degree value in the last floating digits.
            return radian!.Value.Value / ValueObjectsConstants.RadianInDegree;
        }
    }
    
    [PublicAPI]
    public static class ScalarPerMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.ScalarPerMeter FromScalarPerMeter(double value) =>
            new InternationalSystemOfUnits.ScalarPerMeter(value);

        [MustUseReturnValue]
        public static double ValueInScalarPerMeter(InternationalSystemOfUnits.ScalarPerMeter scalarPerMeter) =>
            scalarPerMeter.Value;
    }

    [PublicAPI]
    public static class Second
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Second FromSecond(double value) => 
            new InternationalSystemOfUnits.Second(value);

        [MustUseReturnValue]
        public static double ValueInSecond(InternationalSystemOfUnits.Second second) => second.Value;
    }

    [PublicAPI]
    public static class SquareMeter
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.SquareMeter FromSquareMeter(double value) =>
            new InternationalSystemOfUnits.SquareMeter(value);

        /// <summary>
        /// Divides by the 1,000,000 square millimetres in a square metre, e.g. 250,000 mm² /
        /// 1,000,000 = 0.25 m².
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.SquareMeter FromSquareMillimeter(double value) =>
            new InternationalSystemOfUnits.SquareMeter(
                value / ValueObjectsConstants.SquareMillimeterInSquareMeter
            );

        [MustUseReturnValue]
        public static double ValueInSquareMeter(InternationalSystemOfUnits.SquareMeter? squareMeter)
        {
            Guard.ThrowIf.Argument.IsNull(squareMeter, nameof(squareMeter));
            
            return squareMeter!.Value.Value;
        }
        
        [MustUseReturnValue]
        public static double ValueInSquareMillimeter(InternationalSystemOfUnits.SquareMeter? squareMeter)
        {
            Guard.ThrowIf.Argument.IsNull(squareMeter, nameof(squareMeter));
            
            // The inverse of FromSquareMillimeter, e.g. 0.25 m² * 1,000,000 = 250,000 mm².
            return squareMeter!.Value.Value * ValueObjectsConstants.SquareMillimeterInSquareMeter;
        }
    }
    
    [PublicAPI]
    public static class SquareMeterPerSecond
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.SquareMeterPerSecond FromSquareMeterPerSecond(double value) =>
            new InternationalSystemOfUnits.SquareMeterPerSecond(value);

        [MustUseReturnValue]
        public static double ValueInSquareMeterPerSecond(
            InternationalSystemOfUnits.SquareMeterPerSecond squareMeterPerSecond
        ) => squareMeterPerSecond.Value;
    }

    [PublicAPI]
    public static class Volt
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Volt FromVolt(double value) =>
            new InternationalSystemOfUnits.Volt(value);

        [MustUseReturnValue]
        public static double ValueInVolt(InternationalSystemOfUnits.Volt volt) => volt.Value;
    }

    [PublicAPI]
    public static class Watt
    {
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.Watt FromWatt(double value) =>
            new InternationalSystemOfUnits.Watt(value);

        [MustUseReturnValue]
        public static double ValueInWatt(InternationalSystemOfUnits.Watt watt) => watt.Value;
    }

    [PublicAPI]
    public static class ZeroToOneScalar
    {
        /// <summary>
        /// As with the other scalar TryCreate methods, on false the out value is default and must
        /// not be used.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(double value, out InternationalSystemOfUnits.ZeroToOneScalar scalar)
        {
            // Rejects numbers that InInterval places outside the range from 0 to 1, called here
            // with 0 as its third argument. For example, 0.5 is inside the range and 1.5 is
            // rejected.
            if (!value.InInterval(0d, 1d, 0d))
            {
            	scalar = default;
            	return false;
            }

            scalar = new InternationalSystemOfUnits.ZeroToOneScalar(value);
            return true;
        }

        /// <summary>
        /// Calls the constructor without the InInterval check that TryCreate performs.
        /// </summary>
        [MustUseReturnValue]
        public static InternationalSystemOfUnits.ZeroToOneScalar CreateOrThrow(double value) => 
            new InternationalSystemOfUnits.ZeroToOneScalar(value);
    }
}
