using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Represents the lumen, denoted by <b>lm</b>.
    /// </summary>
    [PublicAPI]
    public readonly struct Lumen : IEquatable<Lumen>
    {
        /// <summary>
        /// The maximum value of luminous flux.
        /// </summary>
        public static readonly Lumen MaxValue = new(9007199254740991.0);

        /// <summary>
        /// The minimum value of luminous flux.
        /// </summary>
        public static readonly Lumen MinValue = new(-9007199254740991.0);

        /// <summary>
        /// The epsilon value of <see cref="Lumen"/>.
        /// </summary>
        public static readonly Lumen Epsilon = new(1e-6);

        /// <summary>
        /// Represents the zero luminous flux.
        /// </summary>
        public static readonly Lumen Zero = new(0.0);

        /// <summary>
        /// Initializes an instance of the <see cref="Lumen"/>.
        /// </summary>
        /// <param name="value">The amount of <see cref="Lumen"/>, in <b>lm</b>.</param>
        internal Lumen(double value)
        {
            // Every Lumen, including each operator result below, passes this guard before Value is
            // set. An infinite or NaN flux is never stored. default(Lumen) bypasses the
            // constructor and holds 0.0, the same as Zero.
            ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The amount of this <see cref="Lumen"/> instance, in <b>lm</b>.
        /// </summary>
        internal readonly double Value;

        #region Custom math and operators

        /// <summary>
        /// Makes a <see cref="Left"/> addition with a <see cref="Lumen"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="Lumen"/>.</param>
        /// <param name="right">The right side <see cref="Lumen"/> to add to.</param>
        /// <returns>The computed <see cref="Lumen"/>.</returns>
        public static Lumen operator +(Lumen left, Lumen right)
        {
            // This type has no operators that combine it with other units; only same-unit
            // arithmetic and scaling exist. An overflowing sum becomes infinity and fails the
            // guard.
            return new Lumen(left.Value + right.Value);
        }

        /// <summary>
        /// Makes a <see cref="Left"/> subtraction with a <see cref="Lumen"/>.
        /// </summary>
        /// <param name="left">The left side <see cref="Lumen"/>.</param>
        /// <param name="right">The right side <see cref="Lumen"/> to subtract.</param>
        /// <returns>The computed <see cref="Lumen"/>.</returns>
        public static Lumen operator -(Lumen left, Lumen right)
        {
            // A negative flux is allowed; nothing clamps results at zero.
            return new Lumen(left.Value - right.Value);
        }

        /// <summary>
        /// Invert a <see cref="Lumen"/>.
        /// </summary>
        /// <param name="lumen">The <see cref="Lumen"/> to invert.</param>
        /// <returns>
        /// A <see cref="Lumen"/> with <b>lm</b> of inverted <b>luminous flux</b>.
        /// </returns>
        public static Lumen operator -(Lumen lumen)
        {
            // Negating Zero gives -0.0, still equal to Zero under Equals.
            return new Lumen(-lumen.Value);
        }

        /// <summary>
        /// Scale the <see cref="Lumen"/>.
        /// </summary>
        /// <param name="lumen">The actual <see cref="Lumen"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="Lumen"/>.
        /// </returns>
        public static Lumen operator *(Lumen lumen, double scale)
        {
            // An infinite or NaN scale, or a product beyond double's range, is stopped only by the
            // constructor guard.
            return new Lumen(lumen.Value * scale);
        }

        /// <summary>
        /// Scales the <see cref="Lumen"/>.
        /// </summary>
        /// <param name="scale">The scale value.</param>
        /// <param name="lumen">The actual <see cref="Lumen"/>.</param>
        /// <returns>
        /// The scaled <see cref="Lumen"/>.
        /// </returns>
        public static Lumen operator *(double scale, Lumen lumen)
        {
            // Same result as the lumen-first overload, because double multiplication commutes.
            return new Lumen(scale * lumen.Value);
        }

        /// <summary>
        /// Divides the <see cref="Lumen"/>.
        /// </summary>
        /// <param name="lumen">The actual <see cref="Lumen"/>.</param>
        /// <param name="scale">The scale value.</param>
        /// <returns>
        /// A scaled <see cref="Lumen"/>.
        /// </returns>
        public static Lumen operator /(Lumen lumen, double scale)
        {
            // A zero scale yields infinity, or NaN for zero flux, which only the constructor guard
            // rejects. Example: 1200 lm / 3.0 = 400 lm.
            return new Lumen(lumen.Value / scale);
        }

        /// <summary>
        /// Divides the <see cref="Lumen"/> by another <see cref="Lumen"/>.
        /// </summary>
        /// <param name="left">The left <see cref="Lumen"/>.</param>
        /// <param name="right">The right <see cref="Lumen"/>.</param>
        /// <returns>
        /// A <see cref="double"/> value.
        /// </returns>
        public static double operator /(Lumen left, Lumen right)
        {
            // The ratio is a bare double that skips the constructor guard. A zero divisor returns
            // infinity, or NaN when both fluxes are zero. Example: 800 lm / 400 lm = 2.0.
            return left.Value / right.Value;
        }
        #endregion

        #region Operators

        /// <summary>
        /// Less than operator (<).
        /// </summary>
        /// <param name="left">The left side <see cref="Lumen"/> to compare.</param>
        /// <param name="right">The right side <see cref="Lumen"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// less than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Lumen left, in Lumen right)
        {
            // This is an exact comparison with no tolerance, and only < and > are defined here.
            return left.Value < right.Value;
        }

        /// <summary>
        /// Greater than operator (>).
        /// </summary>
        /// <param name="left">The left side <see cref="Lumen"/> to compare.</param>
        /// <param name="right">The right side <see cref="Lumen"/> to compare.</param>
        /// <returns>
        /// <c>TRUE</c> if the provided left <see cref="Left"/> expression is
        /// greater than the right one; Otherwise, <c>FALSE</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Lumen left, in Lumen right)
        {
            return left.Value > right.Value;
        }
        #endregion

        #region Comparison operations

        /// <summary>
        /// Determines whether the <see cref="Lumen"/> instance is greater than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Lumen"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Lumen"/> is greater than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThan(Lumen other, Lumen epsilon)
        {
            // The caller chooses the tolerance in lumens; Epsilon (1e-6 lm) is not applied
            // automatically.
            return Value.Greater(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Lumen"/> instance is greater than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Lumen"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Lumen"/> is greater than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool GreaterThanOrEqual(Lumen other, Lumen epsilon)
        {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Lumen"/> instance is less than the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Lumen"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Lumen"/> is less than the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThan(Lumen other, Lumen epsilon)
        {
            return Value.Less(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Determines whether the <see cref="Lumen"/> instance is less than or equal to the other one.
        /// </summary>
        /// <param name="other">The other side <see cref="Lumen"/>.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the left <see cref="Lumen"/> is less than or equal to the other one.;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool LessThanOrEqual(Lumen other, Lumen epsilon)
        {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Converts the numeric value of the <see cref="Lumen"/> to its equivalent
        /// string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture always writes '.' as the decimal separator, with no unit
            // suffix; 450.5 lm prints as "450.5".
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
        public bool Equals(Lumen other)
        {
            // This is exact double equality, so results that differ by rounding are unequal; use
            // the epsilon overload for tolerant checks.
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
            return obj is Lumen other && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash agrees with the exact Equals only. Fluxes equal within a tolerance may
            // still hash differently.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the <see cref="Lumen"/> instance is equal to the specified <see cref="Lumen"/> instance.
        /// </summary>
        /// <param name="other">The other specified <see cref="Lumen"/> instance.</param>
        /// <param name="epsilon">The epsilon value size.</param>
        /// <returns>
        /// <c>TRUE</c> if the <see cref="Lumen"/> instance is equal to the specified <see cref="Lumen"/> instances;
        /// Otherwise, <c>FALSE</c>.
        /// </returns>
        [Pure]
        public bool Equals(Lumen other, Lumen epsilon)
        {
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }
        #endregion

        #region Math operations

        /// <summary>
        /// Return the absolute value of a <see cref="Lumen"/>.
        /// </summary>
        /// <param name="lumen">The <see cref="Lumen"/>.</param>
        /// <returns>
        /// The computed <see cref="Lumen"/>.
        /// </returns>
        [Pure]
        public static Lumen Abs(Lumen lumen)
        {
            // The result is never negative, so the constructor guard cannot fail.
            return new Lumen(Math.Abs(lumen.Value));
        }

        /// <summary>
        /// Returns the larger of two <see cref="Lumen"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="Lumen"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static Lumen Max(Lumen left, Lumen right)
        {
            // On a tie the right operand is returned, relevant only for 0.0 against -0.0.
            return left.Value > right.Value ? left : right;
        }

        /// <summary>
        /// Returns the smaller of two <see cref="Lumen"/> instances.
        /// </summary>
        /// <returns>
        /// The right or the left <see cref="Lumen"/> instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining), Pure]
        public static Lumen Min(Lumen left, Lumen right)
        {
            // Ties return the right operand, as in Max.
            return left.Value < right.Value ? left : right;
        }
        #endregion
    }
}
