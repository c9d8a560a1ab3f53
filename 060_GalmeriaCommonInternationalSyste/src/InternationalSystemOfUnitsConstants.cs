/*
 * Defines internal numeric limits and tolerances, one nested static class per unit name. Many
 * bounds are ±9.007199254740991E+15, which is 2^53 − 1. SquareMeter, Kilogram, Pascal and Ohm use
 * that number squared, CubicMeter uses its cube, and Seconds and KilogramPerCubicMeter use its
 * square root. Several classes derive their values from others, for example CubicMeterPerSecond
 * from SquareMeter and MeterPerSecond, so editing a base class shifts every class derived from it.
 * Derived fields are static readonly rather than const because they call Math.Sqrt or read other
 * readonly fields.
 */
namespace Galmeria.Common.InternationalSystemOfUnits;

internal static class InternationalSystemOfUnitsConstants
{
    internal static class Ampere
    {
        internal const double Epsilon = 1E-06;
        /// <summary>
        /// 9.007199254740991E+15 is 2^53 − 1, the largest integer below which every integer is
        /// exactly representable as a double.
        /// </summary>
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    internal static class CandelaPerSquareMeter
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    /// <summary>
    /// Inside this class, Decimal and Double refer to these nested classes rather than
    /// System.Decimal and System.Double. So Decimal.MaxValue in ConventionalUnit reads the bound
    /// below, not decimal.MaxValue.
    /// </summary>
    private static class Decimal
    {
        internal static readonly decimal MaxValue = new decimal(9.007199254740991E+15);
        internal static readonly decimal MinValue = new decimal(-9.007199254740991E+15);
    }

    private static class Double
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    internal static class Kelvin
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    internal static class KilogramPerMeter
    {
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
        internal static readonly double Epsilon = 1E-06;
    }

    internal static class Lumen
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    internal static class Meter
    {
        internal const double Epsilon = 0.0001;
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    internal static class NonNegativeScalar
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        /// <summary>
        /// Zero is the lower bound, so zero itself lies inside the range.
        /// </summary>
        internal const double MinValue = 0;
    }

    internal static class PositiveScalar
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        /// <summary>
        /// This lower bound equals twice the Epsilon of 1E-06.
        /// </summary>
        internal const double MinValue = 2e-06;
    }

    internal static class Radian
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
    }

    internal static class SquareMeter
    {
        /// <summary>
        /// (2^53 − 1)² ≈ 8.112963841460666E+31; the epsilon is tighter than the 1E-06 used for most
        /// single-power units.
        /// </summary>
        internal static readonly double MaxValue = 8.112963841460666E+31;
        internal static readonly double MinValue = -8.112963841460666E+31;
        internal static readonly double Epsilon = 1e-08;
    }

    internal static class CubicMeter
    {
        /// <summary>
        /// (2^53 − 1)³ ≈ 7.307508186654512E+47, with an epsilon of 1e-12.
        /// </summary>
        internal static readonly double MaxValue = 7.307508186654512E+47;
        internal static readonly double MinValue = -7.307508186654512E+47;
        internal static readonly double Epsilon = 1e-12;
    }

    internal static class ZeroToOneScalar
    {
        internal const double Epsilon = 1E-06;
        internal const double MaxValue = 1;
        internal const double MinValue = 0;
    }

    internal static class PascalPerMeter
    {
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
        internal static readonly double Epsilon = 1e-06;
    }

    internal static class OhmPerMeter
    {
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
        internal static readonly double Epsilon = 1E-06;
    }

    internal static class MeterPerSecond
    {
        /// <summary>
        /// Reading Seconds initializes that nested class first, so declaration order across classes
        /// does not matter. The result is 9.007199254740991E+15 / 94,906,265.6… ≈ 94,906,265.6, the
        /// same magnitude as Seconds.MaxValue.
        /// </summary>
        internal static readonly double MaxValue = 9.007199254740991E+15 / Seconds.MaxValue;
        /// <summary>
        /// Seconds.MinValue is negative, so the inner quotient is positive (about 94,906,265.6) and
        /// the outer minus makes the bound about −94,906,265.6.
        /// </summary>
        internal static readonly double MinValue = -(-9.007199254740991E+15 / Seconds.MinValue);
        internal static readonly double Epsilon = 1e-06;
    }

    internal static class Kilogram
    {
        internal const double Epsilon = 1e-06;
        internal static readonly double MaxValue = 8.112963841460666E+31;
        internal static readonly double MinValue = -8.112963841460666E+31;
    }

    internal static class Pascal
    {
        internal const double Epsilon = 1e-06;
        internal static readonly double MaxValue = 8.112963841460666E+31;
        internal static readonly double MinValue = -8.112963841460666E+31;
    }

    internal static class Ohm
    {
        internal const double Epsilon = 1E-06;
        internal static readonly double MaxValue = 8.112963841460666E+31;
        internal static readonly double MinValue = -8.112963841460666E+31;
    }

    internal static class CubicMeterPerSecond
    {
        /// <summary>
        /// About 8.11E+31 × 9.49E+7 ≈ 7.70E+39. The MinValue line multiplies two negatives, then
        /// negates the product, to get the mirror bound of about −7.70E+39.
        /// </summary>
        internal static readonly double MaxValue = SquareMeter.MaxValue * MeterPerSecond.MaxValue;
        internal static readonly double MinValue = -(SquareMeter.MinValue * MeterPerSecond.MinValue);
        /// <summary>
        /// 1e-08 × 1e-06 = 1e-14.
        /// </summary>
        internal static readonly double Epsilon = SquareMeter.Epsilon * MeterPerSecond.Epsilon;
    }

    internal static class Volt
    {
        internal static readonly double MaxValue = Ohm.MaxValue * 9.007199254740991E+15;
        /// <summary>
        /// (−8.11E+31) × (−9.007E+15) is positive, so negating it gives about −7.31E+47, the mirror
        /// of MaxValue.
        /// </summary>
        internal static readonly double MinValue = -(Ohm.MinValue * -9.007199254740991E+15);
        internal static readonly double Epsilon = 1e-12;
    }

    internal static class Watt
    {
        internal static readonly double MaxValue = 9.007199254740991E+15 * Volt.MaxValue;
        internal static readonly double MinValue = -(-9.007199254740991E+15 * Volt.MinValue);
        /// <summary>
        /// The Watt bound is about 9.007E+15 × 7.31E+47 ≈ 6.58E+63, and this tolerance is 1E-06 ×
        /// 1e-12 = 1e-18.
        /// </summary>
        internal static readonly double Epsilon = 1E-06 * Volt.Epsilon;
    }

    internal static class SquareMeterPerSecond
    {
        internal static readonly double MaxValue = MeterPerSecond.MaxValue * 9.007199254740991E+15;
        internal static readonly double MinValue = -(MeterPerSecond.MinValue * -9.007199254740991E+15);
        /// <summary>
        /// 1e-06 × 0.0001 = 1e-10; the bounds are about ±9.49E+7 × 9.007E+15 ≈ ±8.55E+23.
        /// </summary>
        internal static readonly double Epsilon = MeterPerSecond.Epsilon * 0.0001;
    }

    internal static class PascalSecond
    {
        internal const double MaxValue = 9.007199254740991E+15;
        internal const double MinValue = -9.007199254740991E+15;
        /// <summary>
        /// 1E-06 × Seconds.Epsilon (1e-06) = 1e-12.
        /// </summary>
        internal static readonly double Epsilon = 1E-06 * Seconds.Epsilon;
    }

    internal static class Seconds
    {
        /// <summary>
        /// The square root of 2^53 − 1 is about 94,906,265.6. Math.Abs keeps the MinValue argument
        /// positive so the square root is real before it is negated.
        /// </summary>
        internal static readonly double MaxValue = Math.Sqrt(9.007199254740991E+15);
        internal static readonly double MinValue = -Math.Sqrt(Math.Abs(-9.007199254740991E+15));
        internal static readonly double Epsilon = 1e-06;
    }

    internal static class KilogramPerCubicMeter
    {
        internal static readonly double MaxValue = Math.Sqrt(9.007199254740991E+15);
        internal static readonly double MinValue = -Math.Sqrt(Math.Abs(-9.007199254740991E+15));
        internal static readonly double Epsilon = 1e-06;
    }

    internal static class ConventionalUnit
    {
        /// <summary>
        /// Decimal here is the private nested class above. Its values come from new decimal(double)
        /// applied to the ±2^53 − 1 doubles.
        /// </summary>
        internal static readonly decimal MaxValue = Decimal.MaxValue;
        internal static readonly decimal MinValue = Decimal.MinValue;
    }

    internal static class ScalarPerMeter
    {
        internal static readonly double MaxValue = 9.007199254740991E+15;
        internal static readonly double MinValue = -9.007199254740991E+15;
        internal static readonly double Epsilon = 1E-06;
    }
}
