using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Represents the number of <see cref="Kilogram"/>s per cubic <see cref="Meter"/>, denoted by <b>kg/m³</b>.
    /// </summary>
    [PublicAPI]
    public readonly struct KilogramPerCubicMeter : IEquatable<KilogramPerCubicMeter>
    {
        /// <summary>
        /// The maximum value of <see cref="Kilogram"/> per cubic <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerCubicMeter MaxValue = new(InternationalSystemOfUnitsConstants.KilogramPerCubicMeter.MaxValue);

        /// <summary>
        /// The minimum value of <see cref="Kilogram"/> per cubic <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerCubicMeter MinValue = new(InternationalSystemOfUnitsConstants.KilogramPerCubicMeter.MinValue);

        /// <summary>
        /// The epsilon value of <see cref="Kilogram"/> per cubic <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerCubicMeter Epsilon = new(InternationalSystemOfUnitsConstants.KilogramPerCubicMeter.Epsilon);

        /// <summary>
        /// Represents the zero of <see cref="Kilogram"/> per cubic <see cref="Meter"/>.
        /// </summary>
        public static readonly KilogramPerCubicMeter Zero = new(0.0);

        /// <summary>
        /// Initializes an instance of the <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="value">The amount of <see cref="Kilogram"/> per cubic <see cref="Meter"/>, in <b>kg/m³</b>.</param>
        internal KilogramPerCubicMeter(double value)
        {
            // Every density passes this guard before Value is set, including each operator result
            // below. An infinite or NaN result of arithmetic is therefore stopped here.
            // default(KilogramPerCubicMeter) skips the constructor and holds 0.0, the same as
            // Zero.
            ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The amount of this <see cref="KilogramPerCubicMeter"/> instance, in <b>kg/m³</b>.
        /// </summary>
        internal readonly double Value;

        #region Custom math and operators

        /// <summary>
        /// Makes a <see cref="Left"/> addition with a <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="right">The right side <see cref="KilogramPerCubicMeter"/> to add to.</param>
        /// <returns>The computed <see cref="KilogramPerCubicMeter"/>.</returns>
        public static KilogramPerCubicMeter operator +(KilogramPerCubicMeter left, KilogramPerCubicMeter right)
        {
            // This type has no operators that combine it with other units; only same-unit
            // arithmetic and scaling are defined. A sum beyond double's range becomes infinity and
            // fails the guard.
            return new KilogramPerCubicMeter(left.Value + right.Value);
        }

        /// <summary>
        /// Makes a <see cref="Left"/> subtraction with a <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="right">The right side <see cref="KilogramPerCubicMeter"/> to subtract.</param>
        /// <returns>The computed <see cref="KilogramPerCubicMeter"/>.</returns>
        public static KilogramPerCubicMeter operator -(KilogramPerCubicMeter left, KilogramPerCubicMeter right)
        {
            // Results may be negative; nothing keeps a density at or above zero.
            return new KilogramPerCubicMeter(left.Value - right.Value);
        }

        /// <summary>
        /// Invert a <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="kilogramPerCubicMeter">The <see cref="KilogramPerCubicMeter"/> to invert.</param>
        /// <returns>
        /// A <see cref="KilogramPerCubicMeter"/> with <b>kg/m³</b> of inverted <b>density</b>.
        /// </returns>
        public static KilogramPerCubicMeter operator -(KilogramPerCubicMeter kilogramPerCubicMeter)
        {
            // Negating Zero produces -0.0, which the exact Equals still treats as equal to Zero.
            return new KilogramPerCubicMeter(-kilogramPerCubicMeter.Value);
        }

        /// <summary>
        /// Scale the <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="kilogramPerCubicMeter">The actual <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="KilogramPerCubicMeter"/>.
        /// </returns>
        public static KilogramPerCubicMeter operator *(KilogramPerCubicMeter kilogramPerCubicMeter, double scale)
        {
            // An infinite or NaN scale, or an overflowing product, is rejected only by the
            // constructor guard.
            return new KilogramPerCubicMeter(kilogramPerCubicMeter.Value * scale);
        }

        /// <summary>
        /// Scales the <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="scale">The scale value.</param>
        /// <param name="kilogramPerCubicMeter">The actual <see cref="KilogramPerCubicMeter"/>.</param>
        /// <returns>
        /// The scaled <see cref="KilogramPerCubicMeter"/>.
        /// </returns>
        public static KilogramPerCubicMeter operator *(double scale, KilogramPerCubicMeter kilogramPerCubicMeter)
        {
            // Same value as the density-first overload, because double multiplication is
            // commutative.
            return new KilogramPerCubicMeter(scale * kilogramPerCubicMeter.Value);
        }

        /// <summary>
        /// Divides the <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="kilogramPerCubicMeter">The actual <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="KilogramPerCubicMeter"/>.
        /// </returns>
        public static KilogramPerCubicMeter operator /(KilogramPerCubicMeter kilogramPerCubicMeter, double scale)
        {
            // Dividing by a zero scale gives infinity, or NaN for a zero density, which only the
            // constructor guard catches. Example: 1000 kg/m³ / 4.0 = 250 kg/m³.
            return new KilogramPerCubicMeter(kilogramPerCubicMeter.Value / scale);
        }

        /// <summary>
        /// Divides the <see cref="KilogramPerCubicMeter"/> by another <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="left">The left <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="right">The right <see cref="KilogramPerCubicMeter"/>.</param>
        /// <returns>
        /// A <see cref="double"/> value.
        /// </returns>
        public static double operator /(KilogramPerCubicMeter left, KilogramPerCubicMeter right)
        {
            // The ratio is a plain double that bypasses the constructor guard. A zero divisor
            // returns infinity, or NaN when both densities are zero. Example: 1000 kg/m³ / 500
            // kg/m³ = 2.0.
            return left.Value / right.Value;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Less than operator (<).
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerCubicMeter"/> to compare.</param>
        /// <param name="right">The right side <see cref="KilogramPerCubicMeter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// less than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right)
        {
            // This compares exactly with no epsilon. Only < and > exist for this type; the
            // inclusive checks are the epsilon methods below.
            return left.Value < right.Value;
        }

        /// <summary>
        /// Greater than operator (>).
        /// </summary>
        /// <param name="left">The left side <see cref="KilogramPerCubicMeter"/> to compare.</param>
        /// <param name="right">The right side <see cref="KilogramPerCubicMeter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right)
        {
            return left.Value > right.Value;
        }
        #endregion

        #region Comparison operations

        /// <summary>
        /// Determines whether the <see cref="KilogramPerCubicMeter"/> instance is greater than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerCubicMeter"/> is greater than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThan(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon)
        {
            // The result depends on the caller's epsilon, given in kg/m³. Passing Zero as the
            // epsilon leaves only the difference between the two values to decide.
            return Value.Greater(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerCubicMeter"/> instance is greater than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerCubicMeter"/> is greater than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThanOrEqual(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon)
        {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerCubicMeter"/> instance is less than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerCubicMeter"/> is less than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThan(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon)
        {
            return Value.Less(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerCubicMeter"/> instance is less than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="KilogramPerCubicMeter"/> is less than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThanOrEqual(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon)
        {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Converts the numeric value of the <see cref="KilogramPerCubicMeter"/> to its equivalent
        /// string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture always uses '.' as the decimal separator, and no unit is
            // appended; 997.5 kg/m³ prints as "997.5".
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
        public bool Equals(KilogramPerCubicMeter other)
        {
            // This is exact double equality with no tolerance; the epsilon overload is the one to
            // use for measured or computed values.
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
            return obj is KilogramPerCubicMeter other && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash matches the exact Equals only. Densities that are equal within a tolerance
            // may hash differently, so hashed lookups need the identical value.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the <see cref="KilogramPerCubicMeter"/> instance is equal to the specified <see cref="KilogramPerCubicMeter"/> instance.
        /// </summary>
        /// <param name="other">The other specified <see cref="KilogramPerCubicMeter"/> instance.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the <see cref="KilogramPerCubicMeter"/> instance is equal to the specified <see cref="KilogramPerCubicMeter"/> instances;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool Equals(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon)
        {
            // The tolerance comes from the caller in kg/m³; Epsilon is one available choice and is
            // not applied by default.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }
        #endregion

        #region Math operations

        /// <summary>
        /// Return the absolute value of a <see cref="KilogramPerCubicMeter"/>.
        /// </summary>
        /// <param name="kilogramPerMeter">The <see cref="KilogramPerCubicMeter"/>.</param>
        /// <returns>
        /// The computed <see cref="KilogramPerCubicMeter"/>.
        /// </returns>
        [Pure]
        public static KilogramPerCubicMeter Abs(KilogramPerCubicMeter kilogramPerMeter)
        {
            // The result is never negative, so the constructor guard cannot fail here.
            return new KilogramPerCubicMeter(Math.Abs(kilogramPerMeter.Value));
        }

        /// <summary>
        /// Returns the larger of two <see cref="KilogramPerCubicMeter"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="KilogramPerCubicMeter"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static KilogramPerCubicMeter Max(KilogramPerCubicMeter left, KilogramPerCubicMeter right)
        {
            // When the values are equal the right operand wins, which matters only for 0.0 against
            // -0.0.
            return left.Value > right.Value ? left : right;
        }

        /// <summary>
        /// Returns the smaller of two <see cref="KilogramPerCubicMeter"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="KilogramPerCubicMeter"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static KilogramPerCubicMeter Min(KilogramPerCubicMeter left, KilogramPerCubicMeter right)
        {
            // Ties return the right operand, as in Max.
            return left.Value < right.Value ? left : right;
        }
        #endregion
    }
}
