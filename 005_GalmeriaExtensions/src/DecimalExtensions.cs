/*
 * Compares decimals with a tolerance: two values count as equal when their absolute difference is
 * at most epsilon. CompareWithEpsilon turns that into -1, 0 or 1, and Greater, GreaterOrEqual,
 * Less and LessOrEqual read that result. IsZero and its variants compare against 0 through
 * EqualsWithEpsilon, and only IsZero offers a default epsilon.
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class DecimalExtensions {
        public const decimal DefaultEpsilon = 0.00001M;

        [Pure]
        public static bool EqualsWithEpsilon(this decimal first, decimal other, decimal epsilon) {
            // The bound is inclusive: 1.00001 and 1 with epsilon 0.00001 are equal. The
            // subtraction throws OverflowException when the difference leaves the decimal range,
            // for example decimal.MaxValue minus decimal.MinValue.
            return Math.Abs(first - other) <= epsilon;
        }

        [Pure]
        public static bool IsZero(this decimal value, decimal epsilon = DefaultEpsilon) {
            return value.EqualsWithEpsilon(0, epsilon);
        }

        [Pure]
        public static bool NotZero(this decimal value, decimal epsilon) {
            return !value.IsZero(epsilon);
        }

        [Pure]
        public static bool NegativeOrZero(this decimal value, decimal epsilon) {
            // A small positive value within epsilon of zero also passes: 0.000005 with epsilon
            // 0.00001 gives true.
            return value < 0 || value.IsZero(epsilon);
        }

        [Pure]
        public static bool PositiveOrZero(this decimal value, decimal epsilon) {
            return value > 0 || value.IsZero(epsilon);
        }

        [Pure]
        public static int CompareWithEpsilon(this decimal first, decimal other, decimal epsilon) {
            // Example with epsilon 0.1: 2 against 1.95 gives 0, 2 against 1.5 gives 1, and 1.5
            // against 2 gives -1.
            if (Math.Abs(first - other) <= epsilon) {
                return 0;
            }
            if (first <= other) {
                return -1;
            }
            return 1;
        }

        [Pure]
        public static bool Greater(this decimal value, decimal other, decimal epsilon) {
            return value.CompareWithEpsilon(other, epsilon) == 1;
        }

        [Pure]
        public static bool GreaterOrEqual(this decimal value, decimal other, decimal epsilon) {
            // Values within epsilon count as equal, so 1.99999 is GreaterOrEqual to 2 with epsilon
            // 0.0001.
            return value.CompareWithEpsilon(other, epsilon) != -1;
        }

        [Pure]
        public static bool Less(this decimal value, decimal other, decimal epsilon) {
            return value.CompareWithEpsilon(other, epsilon) == -1;
        }

        [Pure]
        public static bool LessOrEqual(this decimal value, decimal other, decimal epsilon) {
           return value.CompareWithEpsilon(other, epsilon) != 1;
        }
    }
}
