using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Represents the number of <see cref="Kilogram"/>s per <see cref="Meter"/>, denoted by <b>kg/m</b>.
    /// </summary>
    [PublicAPI]
    public readonly struct KilogramPerMeter : IEquatable<KilogramPerMeter>
    {
        /// <summary>
        /// The maximum value of <see cref="Kilogram"/> per <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerMeter MaxValue = new(9007199254740991.0);

        /// <summary>
        /// The minimum value of <see cref="Kilogram"/> per <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerMeter MinValue = new(-9007199254740991.0);

        /// <summary>
        /// The epsilon value of <see cref="Kilogram"/> per <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerMeter Epsilon = new(InternationalSystemOfUnitsConstants.KilogramPerMeter.Epsilon);

        /// <summary>
        /// Represents the zero of <see cref="Kilogram"/> per <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerMeter Zero = new(0.0);

        /// <summary>
        /// Initializes an instance of the <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="value">The amount of <see cref="Kilogram"/> per <see cref="Meter"/>, in <b>kg/m</b>.</param>
        internal KilogramPerMeter(double value)
        {
            // Every instance passes this guard before Value is set, including results of the
            // operators below and of Kilogram divided by Meter. A zero length in that division
            // therefore fails here. default(KilogramPerMeter) skips the constructor and holds 0.0,
            // equal to Zero.
            ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The amount of this <see cref="KilogramPerMeter"/> instance, in <b>kg/m</b>.
        /// </summary>
        internal readonly double Value;

        #region Custom math and operators

        /// <summary>
        /// Makes a <see cref="Left"/> addition with a <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerMeter"/>.</param>
        /// <param name="right">The right side <see cref="KilogramPerMeter"/> to add to.</param>
        /// <returns>The computed <see cref="KilogramPerMeter"/>.</returns>
        public static KilogramPerMeter operator +(KilogramPerMeter left, KilogramPerMeter right)
        {
            // A sum beyond double's range becomes infinity and fails the constructor guard.
            return new KilogramPerMeter(left.Value + right.Value);
        }

        /// <summary>
        /// Makes a <see cref="Left"/> subtraction with a <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerMeter"/>.</param>
        /// <param name="right">The right side <see cref="KilogramPerMeter"/> to subtract.</param>
        /// <returns>The computed <see cref="KilogramPerMeter"/>.</returns>
        public static KilogramPerMeter operator -(KilogramPerMeter left, KilogramPerMeter right)
        {
            // Results can be negative; there is no lower bound at zero.
            return new KilogramPerMeter(left.Value - right.Value);
        }

        /// <summary>
        /// Invert a <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="kilogramPerMeter">The <see cref="KilogramPerMeter"/> to invert.</param>
        /// <returns>
        /// A <see cref="KilogramPerMeter"/> with <b>kg/m</b> of inverted <b>mass per meter</b>.
        /// </returns>
        public static KilogramPerMeter operator -(KilogramPerMeter kilogramPerMeter)
        {
            // Negating Zero yields -0.0, which Equals still reports as equal to Zero.
            return new KilogramPerMeter(-kilogramPerMeter.Value);
        }

        /// <summary>
        /// Scale the <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="kilogramPerMeter">The actual <see cref="KilogramPerMeter"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="KilogramPerMeter"/>.
        /// </returns>
        public static KilogramPerMeter operator *(KilogramPerMeter kilogramPerMeter, double scale)
        {
            // An infinite or NaN scale, or an overflowing product, is caught only by the
            // constructor guard.
            return new KilogramPerMeter(kilogramPerMeter.Value * scale);
        }

        /// <summary>
        /// Scales the <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="scale">The scale value.</param>
        /// <param name="kilogramPerMeter">The actual <see cref="KilogramPerMeter"/>.</param>
        /// <returns>
        /// The scaled <see cref="KilogramPerMeter"/>.
        /// </returns>
        public static KilogramPerMeter operator *(double scale, KilogramPerMeter kilogramPerMeter)
        {
            // Same result as the other operand order, since double multiplication commutes.
            return new KilogramPerMeter(scale * kilogramPerMeter.Value);
        }

        /// <summary>
        /// Divides the <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="kilogramPerMeter">The actual <see cref="KilogramPerMeter"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="KilogramPerMeter"/>.
        /// </returns>
        public static KilogramPerMeter operator /(KilogramPerMeter kilogramPerMeter, double scale)
        {
            // A zero scale makes infinity, or NaN for a zero value, which only the constructor
            // guard stops. Example: 9 kg/m / 3.0 = 3 kg/m.
            return new KilogramPerMeter(kilogramPerMeter.Value / scale);
        }

        /// <summary>
        /// Divides the <see cref="KilogramPerMeter"/> by another <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="left">The left <see cref="KilogramPerMeter"/>.</param>
        /// <param name="right">The right <see cref="KilogramPerMeter"/>.</param>
        /// <returns>
        /// A <see cref="double"/> value.
        /// </returns>
        public static double operator /(KilogramPerMeter left, KilogramPerMeter right)
        {
            // The ratio is a raw double outside the constructor guard. A zero divisor gives
            // infinity, or NaN when both operands are zero. Example: 3 kg/m / 1.5 kg/m = 2.0.
            return left.Value / right.Value;
        }

        /// <summary>
        /// Multiplies the <see cref="KilogramPerMeter"/> by a <see cref="Meter"/>.
        /// </summary>
        /// <param name="kilogramPerMeter">The left <see cref="KilogramPerMeter"/>.</param>
        /// <param name="meter">The right <see cref="Meter"/>.</param>
        /// <returns>
        /// A <see cref="Kilogram"/>.
        /// </returns>
        public static Kilogram operator *(KilogramPerMeter kilogramPerMeter, Meter meter)
        {
            // Mass per length times length gives mass: 2.5 kg/m * 4 m = 10 kg. Meter times
            // KilogramPerMeter computes the same product with the operands swapped.
            return new Kilogram(kilogramPerMeter.Value * meter.Value);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Less than operator (<).
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerMeter"/> to compare.</param>
        /// <param name="right">The right side <see cref="KilogramPerMeter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// less than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in KilogramPerMeter left, in KilogramPerMeter right)
        {
            // This compares exactly with no tolerance. Only < and > are defined; use the epsilon
            // methods for inclusive or tolerant checks.
            return left.Value < right.Value;
        }

        /// <summary>
        /// Greater than operator (>).
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerMeter"/> to compare.</param>
        /// <param name="right">The right side <see cref="KilogramPerMeter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in KilogramPerMeter left, in KilogramPerMeter right)
        {
            return left.Value > right.Value;
        }
        #endregion

        #region Comparison operations

        /// <summary>
        /// Determines whether the <see cref="KilogramPerMeter"/> instance is greater than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerMeter"/> is greater than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThan(KilogramPerMeter other, KilogramPerMeter epsilon)
        {
            // The epsilon is given in kg/m by the caller; Epsilon is not applied implicitly.
            return Value.Greater(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerMeter"/> instance is greater than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerMeter"/> is greater than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThanOrEqual(KilogramPerMeter other, KilogramPerMeter epsilon)
        {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerMeter"/> instance is less than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerMeter"/> is less than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThan(KilogramPerMeter other, KilogramPerMeter epsilon)
        {
            return Value.Less(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerMeter"/> instance is less than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerMeter"/> is less than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThanOrEqual(KilogramPerMeter other, KilogramPerMeter epsilon)
        {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Converts the numeric value of the <see cref="KilogramPerMeter"/> to its equivalent
        /// string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture fixes '.' as the decimal separator, and no unit suffix is
            // added; 2.5 kg/m prints as "2.5".
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The other value.</param>
        /// <returns>
        /// <c>TRUE</c> if the specified <see cref="object"/> is equal with this instance;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        public bool Equals(KilogramPerMeter other)
        {
            // This is exact comparison of the doubles. Rounding noise makes values unequal here,
            // so use the epsilon overload for computed rates.
            return Value.Equals(other.Value);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <returns>
        /// <c>TRUE</c> if the specified <see cref="object"/> is equal with this instance;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            return obj is KilogramPerMeter other && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash agrees with the exact Equals, not the tolerance overload. Values equal
            // within an epsilon can land in different hash buckets.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerMeter"/> instance is equal to the specified <see cref="KilogramPerMeter"/> instance.
        /// </summary>
        /// <param name="other">The other specified <see cref="KilogramPerMeter"/> instance.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the <see cref="KilogramPerMeter"/> instance is equal to the specified <see cref="KilogramPerMeter"/> instances;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool Equals(KilogramPerMeter other, KilogramPerMeter epsilon)
        {
            // Kilogram's division by KilogramPerMeter uses this overload with Zero and Epsilon to
            // decide whether the divisor counts as zero.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }
        #endregion

        #region Math operations

        /// <summary>
        /// Return the absolute value of a <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="kilogramPerMeter">The <see cref="KilogramPerMeter"/>.</param>
        /// <returns>
        /// The computed <see cref="KilogramPerMeter"/>.
        /// </returns>
        [Pure]
        public static KilogramPerMeter Abs(KilogramPerMeter kilogramPerMeter)
        {
            // The result is never negative, so the constructor guard always passes.
            return new KilogramPerMeter(Math.Abs(kilogramPerMeter.Value));
        }

        /// <summary>
        /// Returns the larger of two <see cref="KilogramPerMeter"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="KilogramPerMeter"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static KilogramPerMeter Max(KilogramPerMeter left, KilogramPerMeter right)
        {
            // On equal values the right operand is returned, which only matters for 0.0 against
            // -0.0.
            return left.Value > right.Value ? left : right;
        }

        /// <summary>
        /// Returns the smaller of two <see cref="KilogramPerMeter"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="KilogramPerMeter"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static KilogramPerMeter Min(KilogramPerMeter left, KilogramPerMeter right)
        {
            // Ties return the right operand, as in Max.
            return left.Value < right.Value ? left : right;
        }
        #endregion
    }
}
