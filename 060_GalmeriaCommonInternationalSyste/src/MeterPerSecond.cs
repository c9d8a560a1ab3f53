using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Represents a speed as a combination of the unit of <see cref="Meter"/> and the <see cref="Second"/> units,
    /// denoted by <b>m/s</b>.
    /// </summary>
    [PublicAPI]
    public readonly struct MeterPerSecond : IEquatable<MeterPerSecond>
    {
        /// <summary>
        /// The max value of <see cref="Meter"/> per <see cref="Second"/>.
        /// </summary>
        public static readonly MeterPerSecond MaxValue = new(InternationalSystemOfUnitsConstants.MeterPerSecond.MaxValue);

        /// <summary>
        /// The min value of <see cref="Meter"/> per <see cref="Second"/>.
        /// </summary>
        public static readonly MeterPerSecond MinValue = new(InternationalSystemOfUnitsConstants.MeterPerSecond.MinValue);

        /// <summary>
        /// The epsilon value of <see cref="Meter"/> per <see cref="Second"/>.
        /// </summary>
        public static readonly MeterPerSecond Epsilon = new(InternationalSystemOfUnitsConstants.MeterPerSecond.Epsilon);

        /// <summary>
        /// The zero bound of <see cref="Meter"/> per <see cref="Second"/>.
        /// </summary>
        public static readonly MeterPerSecond Zero = new(0.0);

        /// <summary>
        /// Represents a speed as a combination of the unit of <see cref="Meter"/> and the <see cref="Second"/> units,
        /// denoted by <b>m/s</b>.
        /// </summary>
        internal MeterPerSecond(double value)
        {
            // Every speed passes this guard before Value is set, including results of the
            // operators here and of Meter divided by Second. A zero time in that division
            // therefore fails here. default(MeterPerSecond) skips the constructor and holds 0.0,
            // the same as Zero.
            ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The amount of this <see cref="MeterPerSecond"/> instance, in <b>m/s</b>.
        /// </summary>
        internal readonly double Value;

        #region Custom math and operators

        /// <summary>
        /// Makes a <see cref="Left"/> addition with a <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="MeterPerSecond"/>.</param>
        /// <param name="right">The right side <see cref="MeterPerSecond"/> to add to.</param>
        /// <returns>The computed <see cref="MeterPerSecond"/>.</returns>
        public static MeterPerSecond operator +(MeterPerSecond left, MeterPerSecond right)
        {
            // A sum beyond double's range becomes infinity and fails the constructor guard.
            return new MeterPerSecond(left.Value + right.Value);
        }

        /// <summary>
        /// Makes a <see cref="Left"/> subtraction with a <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="MeterPerSecond"/>.</param>
        /// <param name="right">The right side <see cref="MeterPerSecond"/> to subtract.</param>
        /// <returns>The computed <see cref="MeterPerSecond"/>.</returns>
        public static MeterPerSecond operator -(MeterPerSecond left, MeterPerSecond right)
        {
            // A negative speed is allowed; the sign carries direction and nothing clamps it.
            return new MeterPerSecond(left.Value - right.Value);
        }

        /// <summary>
        /// Invert a <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="meterPerSecond">The <see cref="MeterPerSecond"/> to invert.</param>
        /// <returns>
        /// A <see cref="MeterPerSecond"/> with <b>m/s</b> of inverted <b>speed</b>.
        /// </returns>
        public static MeterPerSecond operator -(MeterPerSecond meterPerSecond)
        {
            // Negating Zero gives -0.0, which Equals still treats as equal to Zero.
            return new MeterPerSecond(-meterPerSecond.Value);
        }

        /// <summary>
        /// Scale the <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="meterPerSecond">The actual <see cref="MeterPerSecond"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="MeterPerSecond"/>.
        /// </returns>
        public static MeterPerSecond operator *(MeterPerSecond meterPerSecond, double scale)
        {
            // An infinite or NaN scale, or an overflowing product, is rejected only by the
            // constructor guard.
            return new MeterPerSecond(meterPerSecond.Value * scale);
        }

        /// <summary>
        /// Scales the <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="scale">The scale value.</param>
        /// <param name="meterPerSecond">The actual <see cref="MeterPerSecond"/>.</param>
        /// <returns>
        /// The scaled <see cref="MeterPerSecond"/>.
        /// </returns>
        public static MeterPerSecond operator *(double scale, MeterPerSecond meterPerSecond)
        {
            // Same result as the speed-first overload, since double multiplication commutes.
            return new MeterPerSecond(scale * meterPerSecond.Value);
        }

        /// <summary>
        /// Scales the <see cref="MeterPerSecond"/> with another <see cref="Meter"/>.
        /// </summary>
        /// <param name="meterPerSecond">The left <see cref="MeterPerSecond"/>.</param>
        /// <param name="meter">The right <see cref="Meter"/>.</param>
        /// <returns>
        /// A <see cref="SquareMeterPerSecond"/> value.
        /// </returns>
        public static SquareMeterPerSecond operator *(MeterPerSecond meterPerSecond, Meter meter)
        {
            // Speed times length gives m²/s: 2 m/s * 3 m = 6 m²/s. The overload below accepts the
            // operands in the other order and gives the same value.
            return new SquareMeterPerSecond(meterPerSecond.Value * meter.Value);
        }

        /// <summary>
        /// Scales the <see cref="Meter"/> with another <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="meter">The left <see cref="Meter"/>.</param>
        /// <param name="meterPerSecond">The right <see cref="MeterPerSecond"/>.</param>
        /// <returns>
        /// A <see cref="SquareMeterPerSecond"/> value.
        /// </returns>
        public static SquareMeterPerSecond operator *(Meter meter, MeterPerSecond meterPerSecond)
        {
            // Mirrors the speed-first overload so Meter * MeterPerSecond also compiles; the value
            // is identical.
            return new SquareMeterPerSecond(meter.Value * meterPerSecond.Value);
        }

        /// <summary>
        /// Divides the <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="meterPerSecond">The actual <see cref="MeterPerSecond"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="MeterPerSecond"/>.
        /// </returns>
        public static MeterPerSecond operator /(MeterPerSecond meterPerSecond, double scale)
        {
            // A zero scale makes infinity, or NaN for a zero speed, which only the constructor
            // guard catches. Example: 12 m/s / 4.0 = 3 m/s.
            return new MeterPerSecond(meterPerSecond.Value / scale);
        }

        /// <summary>
        /// Divides the <see cref="MeterPerSecond"/> by another <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="left">The left <see cref="MeterPerSecond"/>.</param>
        /// <param name="right">The right <see cref="MeterPerSecond"/>.</param>
        /// <returns>
        /// A <see cref="double"/> value.
        /// </returns>
        public static double operator /(MeterPerSecond left, MeterPerSecond right)
        {
            // The ratio is a raw double that skips the constructor guard. A zero divisor gives
            // infinity, or NaN when both speeds are zero. Example: 10 m/s / 4 m/s = 2.5.
            return left.Value / right.Value;
        }

        /// <summary>
        /// Scales the <see cref="MeterPerSecond"/> with <see cref="Second"/>.
        /// </summary>
        /// <param name="meterPerSecond">The actual <see cref="MeterPerSecond"/>.</param>
        /// <param name="second">The right <see cref="Second"/>.</param>
        /// <returns>
        /// A <see cref="Meter"/>.
        /// </returns>
        public static Meter operator *(MeterPerSecond meterPerSecond, Second second)
        {
            // Speed times time gives distance: 5 m/s * 4 s = 20 m. The product goes through the
            // Meter constructor guard, so an overflow to infinity is rejected there.
            return new Meter(meterPerSecond.Value * second.Value);
        }

        /// <summary>
        /// Scales the <see cref="Second"/> with <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="second">The left <see cref="Second"/>.</param>
        /// <param name="meterPerSecond">The actual <see cref="MeterPerSecond"/>.</param>
        /// <returns>
        /// A <see cref="Meter"/>.
        /// </returns>
        public static Meter operator *(Second second, MeterPerSecond meterPerSecond)
        {
            // The operands are multiplied in the opposite order to the parameters. Double
            // multiplication commutes, so the result matches the speed-first overload.
            return new Meter(meterPerSecond.Value * second.Value);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Less than operator (<).
        /// </summary>
        /// <param name="left">The left side <see cref="MeterPerSecond"/> to compare.</param>
        /// <param name="right">The right side <see cref="MeterPerSecond"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// less than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in MeterPerSecond left, in MeterPerSecond right)
        {
            // This is an exact comparison with no tolerance, and only < and > are defined for this
            // type.
            return left.Value < right.Value;
        }

        /// <summary>
        /// Greater than operator (>).
        /// </summary>
        /// <param name="left">The left side <see cref="MeterPerSecond"/> to compare.</param>
        /// <param name="right">The right side <see cref="MeterPerSecond"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in MeterPerSecond left, in MeterPerSecond right)
        {
            return left.Value > right.Value;
        }
        #endregion

        #region Comparison operations

        /// <summary>
        /// Determines whether the <see cref="MeterPerSecond"/> instance is greater than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="MeterPerSecond"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="MeterPerSecond"/> is greater than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThan(MeterPerSecond other, MeterPerSecond epsilon)
        {
            // Use this with an epsilon rather than > when speeds come from arithmetic and rounding
            // noise matters.
            return Value.Greater(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="MeterPerSecond"/> instance is greater than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="MeterPerSecond"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="MeterPerSecond"/> is greater than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThanOrEqual(MeterPerSecond other, MeterPerSecond epsilon)
        {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="MeterPerSecond"/> instance is less than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="MeterPerSecond"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="MeterPerSecond"/> is less than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThan(MeterPerSecond other, MeterPerSecond epsilon)
        {
            return Value.Less(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="MeterPerSecond"/> instance is less than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="MeterPerSecond"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="MeterPerSecond"/> is less than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThanOrEqual(MeterPerSecond other, MeterPerSecond epsilon)
        {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The other value.</param>
        /// <returns>
        /// <c>TRUE</c> if the specified <see cref="object"/> is equal with this instance;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        public bool Equals(MeterPerSecond other)
        {
            // This is exact double equality; computed speeds that differ by rounding are unequal
            // here.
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
            return obj is MeterPerSecond other && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash follows the exact Equals, not the epsilon overload. Speeds equal within a
            // tolerance can hash differently.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Converts the numeric value of the <see cref="MeterPerSecond"/> to its equivalent
        /// string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture always writes '.' as the decimal separator, with no unit
            // suffix; 3.5 m/s prints as "3.5".
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Determines whether the <see cref="MeterPerSecond"/> instance is equal to the specified <see cref="MeterPerSecond"/> instance.
        /// </summary>
        /// <param name="other">The other specified <see cref="MeterPerSecond"/> instance.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the <see cref="MeterPerSecond"/> instance is equal to the specified <see cref="MeterPerSecond"/> instances;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool Equals(MeterPerSecond other, MeterPerSecond epsilon)
        {
            // The tolerance comes from the caller in m/s; Epsilon is not applied implicitly.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }
        #endregion

        #region Math operations

        /// <summary>
        /// Return the absolute value of a <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="meterPerSecond">The <see cref="MeterPerSecond"/>.</param>
        /// <returns>
        /// The computed <see cref="MeterPerSecond"/>.
        /// </returns>
        [Pure]
        public static MeterPerSecond Abs(MeterPerSecond meterPerSecond)
        {
            // The result is never negative, so the constructor guard cannot fail.
            return new MeterPerSecond(Math.Abs(meterPerSecond.Value));
        }

        /// <summary>
        /// Returns the larger of two <see cref="MeterPerSecond"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="MeterPerSecond"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static MeterPerSecond Max(MeterPerSecond left, MeterPerSecond right)
        {
            // On a tie the right operand is returned, relevant only for 0.0 against -0.0.
            return left.Value > right.Value ? left : right;
        }

        /// <summary>
        /// Returns the smaller of two <see cref="MeterPerSecond"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="MeterPerSecond"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static MeterPerSecond Min(MeterPerSecond left, MeterPerSecond right)
        {
            // Ties return the right operand, as in Max.
            return left.Value < right.Value ? left : right;
        }
        #endregion
    }
}
