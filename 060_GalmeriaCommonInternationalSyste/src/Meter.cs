using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Represents a length in meters, denoted by m. Its Epsilon of 0.0001 m is coarser than the
    /// 1e-6 used by Kilogram and Lumen. Unlike the other unit types it defines &gt;= and &lt;= and
    /// LessThanZero.
    /// </summary>
    [PublicAPI]
    public readonly struct Meter : IEquatable<Meter>
    {
        /// <summary>
        /// The maximum <see cref="Meter"/> value.
        /// </summary>
        public static readonly Meter MaxValue = new(9007199254740991.0);

        /// <summary>
        /// The minimum <see cref="Meter"/> value.
        /// </summary>
        public static readonly Meter MinValue = new(-9007199254740991.0);

        /// <summary>
        /// The epsilon of <see cref="Meter"/>.
        /// </summary>
        public static readonly Meter Epsilon = new(.0001);

        /// <summary>
        /// The zero <see cref="Meter"/> value.
        /// </summary>
        public static readonly Meter Zero = new(0.0);

        /// <summary>
        /// Initializes an instance of the <see cref="Meter"/>.
        /// </summary>
        /// <param name="value">The amount of <see cref="Meter"/>, in <b>m</b>.</param>
        internal Meter(double value)
        {
            // Every Meter passes this guard before Value is set, including results of the
            // operators here and of the speed-times-time products in MeterPerSecond.
            // default(Meter) skips the constructor and holds 0.0, the same as Zero.
            ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The amount of this <see cref="Meter"/> instance, in <b>m</b>.
        /// </summary>
        internal readonly double Value;

        #region Custom math and operators

        /// <summary>
        /// Makes a <see cref="Left"/> addition with a <see cref="Meter"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="Meter"/>.</param>
        /// <param name="right">The right side <see cref="Meter"/> to add to.</param>
        /// <returns>The computed <see cref="Meter"/>.</returns>
        public static Meter operator +(Meter left, Meter right)
        {
            // A sum beyond double's range becomes infinity and fails the constructor guard.
            return new Meter(left.Value + right.Value);
        }

        /// <summary>
        /// Makes a <see cref="Left"/> subtraction with a <see cref="Meter"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="Meter"/>.</param>
        /// <param name="right">The right side <see cref="Meter"/> to subtract.</param>
        /// <returns>The computed <see cref="Meter"/>.</returns>
        public static Meter operator -(Meter left, Meter right)
        {
            // Lengths may go negative; LessThanZero tests for this without a tolerance.
            return new Meter(left.Value - right.Value);
        }

        /// <summary>
        /// Invert a <see cref="Meter"/>.
        /// </summary>
        /// <param name="meter">The <see cref="Meter"/> to invert.</param>
        /// <returns>
        /// A <see cref="Meter"/> with <b>m</b> of inverted <b>length</b>.
        /// </returns>
        public static Meter operator -(Meter meter)
        {
            // Negating Zero gives -0.0, which Equals still treats as equal to Zero and
            // LessThanZero does not count as negative.
            return new Meter(-meter.Value);
        }

        /// <summary>
        /// Scale the <see cref="Meter"/>.
        /// </summary>
        /// <param name="meter">The actual <see cref="Meter"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="Meter"/>.
        /// </returns>
        public static Meter operator *(Meter meter, double scale)
        {
            // An infinite or NaN scale, or an overflowing product, is rejected only by the
            // constructor guard.
            return new Meter(meter.Value * scale);
        }

        /// <summary>
        /// Scales the <see cref="Meter"/>.
        /// </summary>
        /// <param name="scale">The scale value.</param>
        /// <param name="meter">The actual <see cref="Meter"/>.</param>
        /// <returns>
        /// The scaled <see cref="Meter"/>.
        /// </returns>
        public static Meter operator *(double scale, Meter meter)
        {
            // Same result as the meter-first overload, because double multiplication commutes.
            return new Meter(scale * meter.Value);
        }

        /// <summary>
        /// Divides the <see cref="Meter"/>.
        /// </summary>
        /// <param name="meter">The actual <see cref="Meter"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="Meter"/>.
        /// </returns>
        public static Meter operator /(Meter meter, double scale)
        {
            // A zero scale gives infinity, or NaN for a zero length, which only the constructor
            // guard catches. Example: 9 m / 3.0 = 3 m.
            return new Meter(meter.Value / scale);
        }

        /// <summary>
        /// Divides the <see cref="Meter"/> by another <see cref="Meter"/>.
        /// </summary>
        /// <param name="left">The left <see cref="Meter"/>.</param>
        /// <param name="right">The right <see cref="Meter"/>.</param>
        /// <returns>
        /// A <see cref="double"/> value.
        /// </returns>
        public static double operator /(Meter left, Meter right)
        {
            // The ratio is a plain double outside the constructor guard. A zero divisor returns
            // infinity, or NaN when both lengths are zero. Example: 6 m / 2 m = 3.0.
            return left.Value / right.Value;
        }

        /// <summary>
        /// Multiplies the <see cref="Meter"/> by a <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="meter">The left <see cref="Meter"/>.</param>
        /// <param name="kilogramPerMeter">The right <see cref="KilogramPerMeter"/>.</param>
        /// <returns>
        /// A <see cref="Kilogram"/> value.
        /// </returns>
        public static Kilogram operator *(Meter meter, KilogramPerMeter kilogramPerMeter)
        {
            // Gives the same product as KilogramPerMeter times Meter: 4 m * 2.5 kg/m = 10 kg.
            return new Kilogram(meter.Value * kilogramPerMeter.Value);
        }

        /// <summary>
        /// Scales the <see cref="Meter"/> with another <see cref="Meter"/>.
        /// </summary>
        /// <param name="left">The left <see cref="Meter"/>.</param>
        /// <param name="right">The right <see cref="Meter"/>.</param>
        /// <returns>
        /// A <see cref="SquareMeter"/>.
        /// </returns>
        public static SquareMeter operator *(Meter left, Meter right)
        {
            // Length times length gives an area: 2 m * 3 m = 6 m².
            return new SquareMeter(left.Value * right.Value);
        }

        /// <summary>
        /// Divides the <see cref="Meter"/> by a <see cref="Second"/>.
        /// </summary>
        /// <param name="meter">The left <see cref="Meter"/>.</param>
        /// <param name="second">The right <see cref="Second"/>.</param>
        /// <returns>
        /// A <see cref="MeterPerSecond"/>.
        /// </returns>
        public static MeterPerSecond operator /(Meter meter, Second second)
        {
            // A zero time is not checked here; an infinite or NaN quotient reaches the
            // MeterPerSecond constructor guard. Example: 100 m / 20 s = 5 m/s.
            return new MeterPerSecond(meter.Value / second.Value);
        }

        /// <summary>
        /// Divides the <see cref="Meter"/> by a <see cref="MeterPerSecond"/>.
        /// </summary>
        /// <param name="meter">The left <see cref="Meter"/>.</param>
        /// <param name="meterPerSecond">The right <see cref="MeterPerSecond"/>.</param>
        /// <returns>
        /// A <see cref="Second"/> value.
        /// </returns>
        public static Second operator /(Meter meter, MeterPerSecond meterPerSecond)
        {
            // Unlike Kilogram divided by KilogramPerMeter, there is no up-front zero check on the
            // speed. Any infinite or NaN quotient goes straight to the Second constructor.
            // Example: 100 m / 5 m/s = 20 s.
            return new Second(meter.Value / meterPerSecond.Value);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Less than operator (<).
        /// </summary>
        /// <param name="left">The left side <see cref="Meter"/> to compare.</param>
        /// <param name="right">The right side <see cref="Meter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// less than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Meter left, in Meter right)
        {
            return left.Value < right.Value;
        }

        /// <summary>
        /// Greater than operator (>).
        /// </summary>
        /// <param name="left">The left side <see cref="Meter"/> to compare.</param>
        /// <param name="right">The right side <see cref="Meter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Meter left, in Meter right)
        {
            return left.Value > right.Value;
        }

        /// <summary>
        /// Greater than or equal operator (>=).
        /// </summary>
        /// <param name="left">The left side <see cref="Meter"/> to compare.</param>
        /// <param name="right">The right side <see cref="Meter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than or equal the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >=(in Meter left, in Meter right)
        {
            // Exact comparison with no tolerance, like the other operators in this region.
            return left.Value >= right.Value;
        }

        /// <summary>
        /// Less than or equal operator (<=).
        /// </summary>
        /// <param name="left">The left side <see cref="Meter"/> to compare.</param>
        /// <param name="right">The right side <see cref="Meter"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Meter"/> is less or equal right one;
        /// otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <=(Meter left, Meter right)
        {
            // Exact comparison; unlike the other three operators here, this one takes its operands
            // by value.
            return left.Value <= right.Value;
        }
        #endregion

        #region Logical operations

        /// <summary>
        /// Determines whether the <see cref="Meter"/> instance is greater than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Meter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Meter"/> is greater than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThan(Meter other, Meter epsilon)
        {
            // The caller supplies the tolerance in meters; Epsilon (0.0001 m) is not applied
            // automatically.
            return Value.Greater(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Meter"/> instance is greater than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Meter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Meter"/> is greater than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThanOrEqual(Meter other, Meter epsilon)
        {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Meter"/> instance is less than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Meter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Meter"/> is less than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public bool LessThan(in Meter other, in Meter epsilon)
        {
            // Returns true only when the gap is strictly greater than epsilon and this value is
            // smaller. With epsilon 0.0001 m, 1.0 against 1.00005 is false, and two values exactly
            // epsilon apart also give false. This is the only comparison method in these types
            // whose tolerance rule is written out here rather than in an extension method.
            return Math.Abs(Value - other.Value) > epsilon.Value
                   && Value < other.Value;
        }

        /// <summary>
        /// Determines whether <see cref="Meter"/> instance is less than zero.
        /// </summary>
        /// <returns>
        /// <c>TRUE</c> if <see cref="Meter"/> instance is less than zero;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public bool LessThanZero()
        {
            // This check is exact with no epsilon. -0.0 is not less than zero, while a tiny
            // rounding residue such as -1e-12 m is.
            return Value < 0;
        }

        /// <summary>
        /// Determines whether the <see cref="Meter"/> instance is less than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Meter"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Meter"/> is less than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThanOrEqual(Meter other, Meter epsilon)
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
        public bool Equals(Meter other)
        {
            // This is exact double equality; lengths from computation should be compared with the
            // epsilon overload.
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
            return obj is Meter other && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash matches the exact Equals, not the epsilon overload, so lengths equal within
            // a tolerance may hash differently.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Converts the numeric value of the <see cref="Meter"/> to its equivalent
        /// string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal separator, with no unit suffix; 12.5
            // m prints as "12.5".
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Determines whether the <see cref="Meter"/> instance is equal to the specified <see cref="Meter"/> instance.
        /// </summary>
        /// <param name="other">The other specified <see cref="Meter"/> instance.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the <see cref="Meter"/> instance is equal to the specified <see cref="Meter"/> instances;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool Equals(Meter other, Meter epsilon)
        {
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }
        #endregion

        #region Math operations

        /// <summary>
        /// Return the absolute value of a <see cref="Meter"/>.
        /// </summary>
        /// <param name="meter">The <see cref="Meter"/>.</param>
        /// <returns>
        /// The computed <see cref="Meter"/>.
        /// </returns>
        [Pure, MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Meter Abs(Meter meter)
        {
            // The result is never negative, so the constructor guard always passes.
            return new Meter(Math.Abs(meter.Value));
        }

        /// <summary>
        /// Returns the larger of two <see cref="Meter"/> instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static Meter Max(Meter left, Meter right)
        {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>
        /// Returns the smaller of two <see cref="Meter"/> instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static Meter Min(Meter left, Meter right)
        {
            return left.Value < right.Value ? left : right;
        }
        #endregion
    }
}
