using System.Diagnostics.CodeAnalysis;
using Galmeria.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    ///     Represents the electrical resistance in ohms (Ω).
    /// </summary>
    /// <remarks>
    ///     <see cref="Ohm"/> has weak equality operator semantics. It means that comparison is arbitrary and not obviously equal to the nonsensical result.
    ///     Epsilon is used in all comparison operations.
    ///     It is our conscious decision not to measure something that is strictly impossible in a physical model.
    ///     However, we will allow negative values because they are useful in mathematical calculations, particularly for complex numbers representing an electrical impedance vector.
    /// </remarks>
    [PublicAPI]
    public readonly struct Ohm : IEquatable<Ohm>
    {
        /// <summary>
        /// Value is in ohms and may be negative, so subtraction, unary minus and scaling by a
        /// negative factor all keep their sign. The &lt; and &gt; operators compare raw values with
        /// no tolerance and take their arguments by readonly reference. There are no &lt;=, &gt;=,
        /// == or != operators. The named GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual
        /// and Equals overloads take an explicit epsilon, such as Epsilon (1e-06 Ω). Equals(other)
        /// and GetHashCode use exact double equality, so two results that differ only by rounding
        /// are distinct keys. Max and Min return the right argument on a tie, which shows only for
        /// 0.0 against -0.0. Unit arithmetic works like this: 10 Ω / 2 m gives 5 Ω/m, 10 Ω / (5
        /// Ω/m) gives 2 m, and 2 A × 3 Ω gives 6 V in either operand order. Negating Zero stores
        /// -0.0, which equals Zero but prints as "-0" under the invariant culture.
        /// </summary>
        [SuppressMessage("ReSharper", "NotAccessedField.Local")]
        internal readonly double Value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Ohm" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal Ohm(double value)
        {
            // Every operator that returns an Ohm ends here, so an infinite or NaN result is
            // checked at this point. For example, 5 Ω / 0.0 gives positive infinity and 0 Ω / 0.0
            // gives NaN. MaxValue and MinValue are not applied, so any finite result is stored
            // even if it lies outside them. Ohm / Ohm returns a bare double and does not pass
            // through here, so 1 Ω / Zero hands infinity straight to the caller. Operators that
            // return Meter, OhmPerMeter or Volt call those types' constructors instead of this
            // one.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            // Assigned only after the check, so a rejected value never reaches an instance.
            // default(Ohm) holds 0 and so already meets the rule.
            Value = value;
        }

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static Ohm operator +(Ohm left, Ohm right) => new(left.Value + right.Value);

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static Ohm operator -(Ohm left, Ohm right) => new(left.Value - right.Value);

        /// <summary>
        /// Implements the unary operator -.
        /// </summary>
        /// <param name="ohm">A Ohm value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static Ohm operator -(Ohm ohm) => new(-ohm.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="ohm">The ohm value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Ohm operator *(Ohm ohm, double scale) => new(ohm.Value * scale);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="scale">Scale value.</param>
        /// <param name="ohm">The ohm value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Ohm operator *(double scale, Ohm ohm) => new(scale * ohm.Value);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="ohm">The Ohm value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Ohm operator /(Ohm ohm, double scale) => new(ohm.Value / scale);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static double operator /(Ohm left, Ohm right) => left.Value / right.Value;

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="ohm">The Ohm value.</param>
        /// <param name="meter">The meter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static OhmPerMeter operator /(Ohm ohm, Meter meter) => new(ohm.Value / meter.Value);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="ohm">The Ohm value.</param>
        /// <param name="ohmPerMeter">The Ohm per meter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Meter operator /(Ohm ohm, OhmPerMeter ohmPerMeter) => new(ohm.Value / ohmPerMeter.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="ampere">Electric current value.</param>
        /// <param name="ohm">The ohm value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Volt operator *(Ampere ampere, Ohm ohm) => new(ampere.Value * ohm.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="ohm">The ohm value.</param>
        /// <param name="ampere">Electric current value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Volt operator *(Ohm ohm, Ampere ampere) => new(ampere.Value * ohm.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="Ohm"/> value.</param>
        /// <param name="right">The other <see cref="Ohm"/> value.</param>
        /// <remarks>
        ///     <see cref="Ohm"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Ohm left, in Ohm right) => left.Value < right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="Ohm"/> value.</param>
        /// <param name="right">The other <see cref="Ohm"/> value.</param>
        /// <remarks>
        ///     <see cref="Ohm"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Ohm left, in Ohm right) => left.Value > right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Ohm"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Ohm"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThan(Ohm other, Ohm epsilon) => Value.Greater(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Ohm"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Ohm"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThanOrEqual(Ohm other, Ohm epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Ohm"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Ohm"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThan(Ohm other, Ohm epsilon) => Value.Less(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Ohm"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Ohm"/> has weak less than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThanOrEqual(Ohm other, Ohm epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly Ohm MaxValue = new(InternationalSystemOfUnitsConstants.Ohm.MaxValue);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        /// <remarks>
        ///     It will be difficult to argue what negative scalar means in terms of a pair resistance.
        ///     In our implementation, indeed a pair resistance cannot be negative.
        ///     Negative values for <see cref="Ohm"/> are allowed in order to represent negative components in complex numbers for impedance and admittance.  
        /// </remarks>
        public static readonly Ohm MinValue = new(InternationalSystemOfUnitsConstants.Ohm.MinValue);

        /// <summary>
        /// Epsilon is used to apply tolerance for rounding error in operations.
        /// </summary>
        public static readonly Ohm Epsilon = new(1e-06);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly Ohm Zero = new(0d);

        /// <summary>
        /// Value in string representation.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public bool Equals(Ohm other) => Value.Equals(other.Value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is Ohm other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Ohm"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool Equals(Ohm other, Ohm epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// The absolute value of a <see cref="Ohm"/> value.
        /// </summary>
        /// <param name="ohm">An <see cref="Ohm"/> value.</param>
        /// <returns>The value.</returns>
        [Pure]
        public static Ohm Abs(Ohm ohm) => new(Math.Abs(ohm.Value));
        
        /// <summary>
        /// The greater value of two.
        /// </summary>
        /// <param name="left">The left <see cref="Ohm"/> value.</param>
        /// <param name="right">The right <see cref="Ohm"/> value.</param>
        /// <returns>The max value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Ohm Max(Ohm left, Ohm right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// The smaller value of two.
        /// </summary>
        /// <param name="left">The left <see cref="Ohm"/> value.</param>
        /// <param name="right">The right <see cref="Ohm"/> value.</param>
        /// <returns>The min value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Ohm Min(Ohm left, Ohm right) => left.Value < right.Value ? left : right;
    }
}
