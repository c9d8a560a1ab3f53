// ReSharper disable ConditionIsAlwaysTrueOrFalse
namespace Galmeria.Common.InternationalSystemOfUnits;

/// <summary>
/// Public per-unit limits read by code outside this class.
/// </summary>
public static class InternationalSystemOfUnitsConstants
{
    public static class CubicMeter
    {
        /// <summary>
        /// Tolerance of 0.000001 for volumes.
        /// </summary>
        public static readonly double Epsilon = 0.000001;
        /// <summary>
        /// These bounds mirror the DoubleExtensions safe-integer fields and are read from them at
        /// type initialization.
        /// </summary>
        public static readonly double MinValue = Galmeria.Extensions.DoubleExtensions.DoubleMinSafeInteger;
        public static readonly double MaxValue = Galmeria.Extensions.DoubleExtensions.DoubleMaxSafeInteger;
    }

    public static class CubicMeterPerSecond
    {
        public static readonly double Epsilon = 0.000001;
        public static readonly double MinValue = Galmeria.Extensions.DoubleExtensions.DoubleMinSafeInteger;
        public static readonly double MaxValue = Galmeria.Extensions.DoubleExtensions.DoubleMaxSafeInteger;
    }

    /// <summary>
    /// Decimal limits for conventional units.
    /// </summary>
    public static class ConventionalUnit
    {
        public static readonly decimal MinValue = 0m;
        /// <summary>
        /// The range spans 0 to 1,000,000,000 inclusive, and nothing in the shown constructors
        /// enforces it.
        /// </summary>
        public static readonly decimal MaxValue = 1000000000m;
    }
}
