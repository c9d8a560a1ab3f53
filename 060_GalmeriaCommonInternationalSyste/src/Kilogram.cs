using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Represents an SI base unit of mass, denoted by <b>kg</b> (kilogram).
    /// </summary>
    [PublicAPI]
    public readonly struct Kilogram : IEquatable<Kilogram>
    {
        /// <summary>
        /// The maximum value unit of mass.
        /// </summary>
        public static readonly Kilogram MaxValue = new(InternationalSystemOfUnitsConstants.Kilogram.MaxValue);

        /// <summary>
        /// The minimum value unit of mass.
        /// </summary>
        public static readonly Kilogram MinValue = new(InternationalSystemOfUnitsConstants.Kilogram.MinValue);

        /// <summary>
        /// The epsilon value of <see cref="Kilogram"/>.
        /// </summary>
        public static readonly Kilogram Epsilon = new(1e-6);

        /// <summary>
        /// Represents the zero unit of mass.
        /// </summary>
        public static readonly Kilogram Zero = new(0.0);

        /// <summary>
        /// Initializes an instance of the <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="value">The amount of <see cref="Kilogram"/>, in <b>kg</b>.</param>
        internal Kilogram(double value)
        {
            // Every Kilogram passes this guard before Value is set, including the results of all
            // operators below. An overflow or a division by zero therefore fails here rather than
            // leaving an infinite or NaN mass stored. default(Kilogram) skips this constructor and
            // holds 0.0, the same as Zero.
            ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The amount of this <see cref="Kilogram"/> instance, in <b>kg</b>.
        /// </summary>
        internal readonly double Value;

        #region Custom math and operators

        /// <summary>
        /// Makes a <see cref="Left"/> addition with a <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="Kilogram"/>.</param>
        /// <param name="right">The right side <see cref="Kilogram"/> to add to.</param>
        /// <returns>The computed <see cref="Kilogram"/>.</returns>
        public static Kilogram operator +(Kilogram left, Kilogram right)
        {
            // A sum can leave double's range, for example 1e308 + 1e308 gives infinity; the
            // constructor guard then rejects it.
            return new Kilogram(left.Value + right.Value);
        }

        /// <summary>
        /// Makes a <see cref="Left"/> subtraction with a <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="Kilogram"/>.</param>
        /// <param name="right">The right side <see cref="Kilogram"/> to subtract.</param>
        /// <returns>The computed <see cref="Kilogram"/>.</returns>
        public static Kilogram operator -(Kilogram left, Kilogram right)
        {
            // Nothing keeps a mass at or above zero, so 1 kg - 3 kg yields -2 kg.
            return new Kilogram(left.Value - right.Value);
        }

        /// <summary>
        /// Invert a <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="kilogram">The <see cref="Kilogram"/> to invert.</param>
        /// <returns>
        /// A <see cref="Kilogram"/> with <b>kg</b> of inverted <b>mass</b>.
        /// </returns>
        public static Kilogram operator -(Kilogram kilogram)
        {
            // Negating Zero gives -0.0, which Equals still reports as equal to Zero.
            return new Kilogram(-kilogram.Value);
        }

        /// <summary>
        /// Scale the <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="kilogram">The actual <see cref="Kilogram"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="Kilogram"/>.
        /// </returns>
        public static Kilogram operator *(Kilogram kilogram, double scale)
        {
            // Any double is accepted as scale. An infinite or NaN scale, or a product beyond
            // double's range, is caught only by the constructor guard.
            return new Kilogram(kilogram.Value * scale);
        }

        /// <summary>
        /// Scales the <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="scale">The scale value.</param>
        /// <param name="kilogram">The actual <see cref="Kilogram"/>.</param>
        /// <returns>
        /// The scaled <see cref="Kilogram"/>.
        /// </returns>
        public static Kilogram operator *(double scale, Kilogram kilogram)
        {
            // Gives the same result as the mass-first overload, because double multiplication is
            // commutative.
            return new Kilogram(scale * kilogram.Value);
        }

        /// <summary>
        /// Divides the <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="kilogram">The actual <see cref="Kilogram"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="Kilogram"/>.
        /// </returns>
        public static Kilogram operator /(Kilogram kilogram, double scale)
        {
            // A scale of 0.0 gives infinity, or NaN for a zero mass, before the constructor guard
            // sees it. There is no up-front zero check here. Example: 6 kg / 2.0 = 3 kg.
            return new Kilogram(kilogram.Value / scale);
        }

        /// <summary>
        /// Divides the <see cref="Kilogram"/> by another <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="left">The left <see cref="Kilogram"/>.</param>
        /// <param name="right">The right <see cref="Kilogram"/>.</param>
        /// <returns>
        /// A <see cref="double"/> value.
        /// </returns>
        public static double operator /(Kilogram left, Kilogram right)
        {
            // The ratio is a bare double and never passes through a constructor guard. A zero
            // divisor therefore returns infinity to the caller, or NaN when both masses are zero.
            // Example: 6 kg / 2 kg = 3.0.
            return left.Value / right.Value;
        }

        /// <summary>
        /// Divides the <see cref="Kilogram"/> by another <see cref="Meter"/>.
        /// </summary>
        /// <param name="kilogram">The left <see cref="Kilogram"/>.</param>
        /// <param name="meter">The right <see cref="Meter"/>.</param>
        /// <returns>
        /// A <see cref="KilogramPerMeter"/>.
        /// </returns>
        public static KilogramPerMeter operator /(Kilogram kilogram, Meter meter)
        {
            // A zero length is not checked here; the infinite or NaN quotient is left to the
            // KilogramPerMeter constructor guard. Example: 10 kg / 4 m = 2.5 kg/m.
            return new KilogramPerMeter(kilogram.Value / meter.Value);
        }

        /// <summary>
        /// Divides the <see cref="Kilogram"/> by another <see cref="KilogramPerMeter"/>.
        /// </summary>
        /// <param name="kilogram">The left <see cref="Kilogram"/>.</param>
        /// <param name="kilogramPerMeter">The right <see cref="KilogramPerMeter"/>.</param>
        /// <returns>
        /// A <see cref="Meter"/>.
        /// </returns>
        /// <exception cref="DivideByZeroException">
        /// If the divisor is number is zero (0.0).
        /// </exception>
        public static Meter operator /(Kilogram kilogram, KilogramPerMeter kilogramPerMeter)
        {
            // Unlike the other divisions in these types, this one refuses a divisor within
            // KilogramPerMeter.Epsilon of zero before dividing. A tiny nonzero rate that would
            // give a huge but finite length is rejected as well.
            if (kilogramPerMeter.Equals(KilogramPerMeter.Zero, KilogramPerMeter.Epsilon))
            {
                // The parameter name is passed as the exception message.
                throw new DivideByZeroException(nameof(kilogramPerMeter));
            }

            // The divisor is at least Epsilon away from zero at this point. Example: 5 kg / 2 kg/m
            // = 2.5 m.
            return new Meter(kilogram.Value / kilogramPerMeter.Value);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Less than operator (<).
        /// </summary>
        /// <param name="left">The left side <see cref="Kilogram"/> to compare.</param>
        /// <param name="right">The right side <see cref="Kilogram"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// less than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Kilogram left, in Kilogram right)
        {
            // This is an exact comparison with no tolerance. Only < and > are defined for this
            // type, so use LessThanOrEqual or GreaterThanOrEqual with an epsilon for the inclusive
            // forms.
            return left.Value < right.Value;
        }

        /// <summary>
        /// Greater than operator (>).
        /// </summary>
        /// <param name="left">The left side <see cref="Kilogram"/> to compare.</param>
        /// <param name="right">The right side <see cref="Kilogram"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Kilogram left, in Kilogram right)
        {
            return left.Value > right.Value;
        }
        #endregion

        #region Comparison operations

        /// <summary>
        /// Determines whether the <see cref="Kilogram"/> instance is greater than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Kilogram"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Kilogram"/> is greater than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThan(Kilogram other, Kilogram epsilon)
        {
            // The caller supplies the tolerance in kilograms; Epsilon (1e-6 kg) is not applied
            // automatically.
            return Value.Greater(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Kilogram"/> instance is greater than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Kilogram"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Kilogram"/> is greater than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThanOrEqual(Kilogram other, Kilogram epsilon)
        {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Kilogram"/> instance is less than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Kilogram"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Kilogram"/> is less than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThan(Kilogram other, Kilogram epsilon)
        {
            return Value.Less(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Kilogram"/> instance is less than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Kilogram"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Kilogram"/> is less than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThanOrEqual(Kilogram other, Kilogram epsilon)
        {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Converts the numeric value of the <see cref="Kilogram"/> to its equivalent
        /// string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal separator whatever the thread
            // culture, and no unit suffix is added; 2.5 kg prints as "2.5".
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
        public bool Equals(Kilogram other)
        {
            // This is exact equality of the doubles, so values that differ only by rounding are
            // not equal here; 0.1 + 0.2 is not equal to 0.3. Use the overload that takes an
            // epsilon when a tolerance is wanted.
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
            return obj is Kilogram other && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash follows the exact Equals, not the epsilon overload. Two masses that are
            // equal within a tolerance can hash differently, so hashed collections match only
            // exact values.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the <see cref="Kilogram"/> instance is equal to the specified <see cref="Kilogram"/> instance.
        /// </summary>
        /// <param name="other">The other specified <see cref="Kilogram"/> instance.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the <see cref="Kilogram"/> instance is equal to the specified <see cref="Kilogram"/> instances;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool Equals(Kilogram other, Kilogram epsilon)
        {
            // Neither Equals(object) nor GetHashCode uses this tolerance overload.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }
        #endregion

        #region Math operations

        /// <summary>
        /// Return the absolute value of a <see cref="Kilogram"/>.
        /// </summary>
        /// <param name="kilogram">The <see cref="Kilogram"/>.</param>
        /// <returns>
        /// The computed <see cref="Kilogram"/>.
        /// </returns>
        [Pure]
        public static Kilogram Abs(Kilogram kilogram)
        {
            // The result is never negative, so it always passes the constructor guard.
            return new Kilogram(Math.Abs(kilogram.Value));
        }

        /// <summary>
        /// Returns the larger of two <see cref="Kilogram"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="Kilogram"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static Kilogram Max(Kilogram left, Kilogram right)
        {
            // On a tie the right operand is returned; with 0.0 and -0.0 this decides which signed
            // zero comes back.
            return left.Value > right.Value ? left : right;
        }

        /// <summary>
        /// Returns the smaller of two <see cref="Kilogram"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="Kilogram"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static Kilogram Min(Kilogram left, Kilogram right)
        {
            // On a tie the right operand is returned, as in Max.
            return left.Value < right.Value ? left : right;
        }
        #endregion
    }
}
