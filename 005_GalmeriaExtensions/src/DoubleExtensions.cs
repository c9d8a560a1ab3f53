/*
 * Gives doubles tolerance-based comparison, percentage equality, interval and validity checks,
 * interpolation, rounding, angle conversion and formatting. Every tolerant check reduces to an
 * absolute difference of at most epsilon, defaulting to DefaultEpsilon. CompareWithEpsilon maps
 * that to -1, 0 or 1 for Greater, Less, their OrEqual forms and DoubleEpsilonComparer. Formatting
 * goes through DoubleParser, so output carries its comma decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class DoubleExtensions {
        public const double DefaultEpsilon = 0.00001;

        /// <summary>
        ///     Double epsilon on 15 significant decimal digits. The actual precision of doubles can be
        ///     determined with the R.Precision member in the Revit C# API. Post-conversion comparison tests
        ///     occasionally fail because of this problem. We circumvent this problem by setting a lower
        ///     bound for the precision of doubles.
        /// </summary>
        public const double DoubleDefaultEpsilon = 1.0000000000000002e-10;

        /// <summary>
        /// Tolerance for EqualsWithPrecisionInPercents, read as percent of first: 0.1 allows a 0.1%
        /// deviation.
        /// </summary>
        private const double DefaultPrecisionPercent = 0.1;

        /// <summary>
        ///     2^53 - 1 and its negative: the widest range of integers that a double holds exactly.
        /// </summary>
        public const double DoubleMaxSafeInteger = 9007199254740991.0;

        public const double DoubleMinSafeInteger = -9007199254740991.0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool EqualsWithEpsilon(this double first, double other, double epsilon = DefaultEpsilon) {
            // NaN on either side makes the comparison false, so NaN equals nothing, itself
            // included.
            return Math.Abs(first - other) <= epsilon;
        }

        public static bool EqualsWithPrecisionInPercents(this double first, double other, double precisionPercent = DefaultPrecisionPercent) {
            // The relative error divides by first, so a base within DefaultEpsilon of zero is
            // checked absolutely instead, and other must then be near zero as well.
            if (first.EqualsWithEpsilon(0, DefaultEpsilon)) {
                return other.EqualsWithEpsilon(0, DefaultEpsilon);
            }
            var absoluteDif = Math.Abs(first - other);
            // Example: first 200 and other 200.1 give 0.1/200*100 = 0.05, within 0.1; other 200.3
            // gives 0.15, outside. The error is relative to first, so swapping the arguments can
            // change the answer.
            var result = absoluteDif / Math.Abs(first) * 100;
            return result <= precisionPercent;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsZero(this double value, double epsilon = DefaultEpsilon) {
            return value.EqualsWithEpsilon(0, epsilon);
        }

        public static bool NotZero(this double value, double epsilon = DefaultEpsilon) {
            return !value.IsZero(epsilon);
        }

        public static bool NegativeOrZero(this double value, double epsilon = DefaultEpsilon) {
            // Values within epsilon of zero count as zero, so 0.000005 is NegativeOrZero with the
            // default epsilon.
            return value < 0 || value.IsZero(epsilon);
        }

        public static bool PositiveOrZero(this double value, double epsilon = DefaultEpsilon) {
            return value > 0 || value.IsZero(epsilon);
        }

        /// <param name="x">x value</param>
        /// <param name="x1">x1 value</param>
        /// <param name="x2">x2 value</param>
        /// <param name="y1">y1 value</param>
        /// <param name="y2">y2 value</param>
        /// <returns>interpolation result</returns>
        public static double Interpolate(this double x, double x1, double x2, double y1, double y2) {
            // Linear interpolation through (x1,y1) and (x2,y2) that also extrapolates outside
            // x1..x2: x 5 between 0→0 and 10→100 gives 50. Equal x1 and x2 divide by zero, giving
            // infinity or NaN.
            return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }

        public static string ToInvariantString(this double val, string format = null) {
            // The result uses ',' as the decimal separator, so 1.5 becomes "1,5".
            return DoubleParser.ToString(val, format);
        }

        public static double Round(this double value, int digits = 0) {
            // Math.Round defaults to banker's rounding: 2.5 rounds to 2 and 3.5 to 4.
            return Math.Round(value, digits);
        }

        public static bool InInterval(this double value, double bottom, double top, double epsilon = DefaultEpsilon) {
            // An inverted interval matches no value.
            if (bottom > top) {
                return false; //or exception
            }
            // Both bounds are widened by epsilon, so 1.000005 lies in [0, 1] with the default
            // epsilon.
            return value >= bottom - epsilon && value <= top + epsilon;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int CompareWithEpsilon(this double first, double other, double epsilon = DefaultEpsilon) {
            if (Math.Abs(first - other) <= epsilon) {
                return 0;
            }
            // NaN fails both the epsilon test and first > other, so it compares as -1, less than
            // any value.
            if (!(first > other)) {
                return -1;
            }
            return 1;
        }

        /// <summary>
        ///     Convert Angle from Degrees to Radian
        /// </summary>
        public static double ToRadians(this double angleInDegrees) {
            // 180 degrees gives π.
            return angleInDegrees / 180d * Math.PI;
        }

        /// <summary>
        ///     Convert Angle from Radian to Degrees
        /// </summary>
        /// <param name="angleInRadians">Angle in Radian</param>
        /// <returns>Angle in Degrees</returns>
        public static double ToDegrees(this double angleInRadians) {
            // π radians gives 180.
            return angleInRadians / Math.PI * 180d;
        }

        public static string ToCwFormatedString(this double value) {
            // Same as ToInvariantString without a format: "G" with ',' as the decimal separator.
            return DoubleParser.ToString(value);
        }

        public static bool IsValidMeasure(this double value) {
            // Rejects positive and negative infinity and NaN; every finite value passes.
            return !double.IsInfinity(value) && !double.IsNaN(value);
        }

        public static bool IsValidNotNegativeMeasure(this double value) {
            return value.IsValidMeasure() && value >= 0;
        }

        public static bool IsValidPositiveMeasure(this double value, double epsilon = DefaultEpsilon) {
            // The value must exceed epsilon: 0.000005 is not a valid positive measure with the
            // default epsilon.
            return value.IsValidMeasure() && !value.NegativeOrZero(epsilon);
        }

        [Pure]
        public static bool Greater(this double value, double other, double epsilon = DefaultEpsilon) {
            return value.CompareWithEpsilon(other, epsilon) == 1;
        }

        [Pure]
        public static bool GreaterOrEqual(this double value, double other, double epsilon = DefaultEpsilon) {
            // Values within epsilon count as equal, so the OrEqual forms accept near-equal values
            // while Greater and Less reject them.
            return value.CompareWithEpsilon(other, epsilon) != -1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static bool Less(this double value, double other, double epsilon = DefaultEpsilon) {
            return value.CompareWithEpsilon(other, epsilon) == -1;
        }

        [Pure]
        public static bool LessOrEqual(this double value, double other, double epsilon = DefaultEpsilon) {
            return value.CompareWithEpsilon(other, epsilon) != 1;
        }
    }

    /// <summary>
    /// Inherits the tolerance's lack of transitivity: with epsilon 1, 0 equals 0.8 and 0.8 equals
    /// 1.6, yet 0 is less than 1.6, so an order built with it can depend on the input order.
    /// </summary>
    [PublicAPI]
    public sealed class DoubleEpsilonComparer : IComparer<double> {
        readonly double _epsilon;

        public DoubleEpsilonComparer(double epsilon = DoubleExtensions.DefaultEpsilon) {
            _epsilon = epsilon;
        }

        public int Compare(double x, double y) {
            return x.CompareWithEpsilon(y, _epsilon);
        }
    }
}
