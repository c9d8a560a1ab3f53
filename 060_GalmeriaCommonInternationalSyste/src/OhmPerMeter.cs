using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    ///     Represents the specific resistance in ohms per meter (Ω/m).
    /// </summary>
    /// <remarks>
    ///     <see cref="OhmPerMeter"/> has weak equality operator semantics.
    ///     It is our conscious decision not to measure something that is strictly impossible in a physical model.
    ///     However, we will allow negative values because they are useful in mathematical calculations, particularly for complex numbers representing an electrical impedance vector.
    ///     Epsilon is used in all comparison operations.
    /// </remarks>
    [PublicAPI]
    public readonly struct OhmPerMeter : IEquatable<OhmPerMeter>
    {
        /// <summary>
        /// Value is in ohms per meter and may be negative, so subtraction, unary minus and scaling
        /// by a negative factor keep their sign. The &lt; and &gt; operators compare raw values
        /// with no tolerance and take their arguments by readonly reference. There are no &lt;=,
        /// &gt;=, == or != operators. Tolerant comparison needs the named methods with an explicit
        /// epsilon, such as Epsilon. Equals(other) and GetHashCode use exact double equality, so
        /// values that differ only by rounding are distinct. Max and Min return the right argument
        /// on a tie. Multiplying by a length gives resistance in either operand order: 0.5 Ω/m × 20
        /// m gives 10 Ω. The reverse step divides an Ohm by a Meter, so 10 Ω / 20 m gives 0.5 Ω/m.
        /// Negating Zero stores -0.0, which equals Zero but prints as "-0" under the invariant
        /// culture.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "NotAccessedField.Local")]
        internal readonly double Value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="OhmPerMeter" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal OhmPerMeter(double value)
        {
            // Every operator that returns an OhmPerMeter ends here, including Ohm / Meter, so an
            // infinite or NaN result is checked at this point. For example, 3 Ω/m / 0.0 gives
            // positive infinity and 0 Ω/m / 0.0 gives NaN. MaxValue and MinValue are not applied,
            // so any finite result is stored even outside them. OhmPerMeter / OhmPerMeter returns
            // a bare double and does not pass through here, so dividing by Zero hands infinity or
            // NaN straight to the caller. The products with Meter return Ohm and use that type's
            // constructor.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            // Assigned only after the check, so a rejected value never reaches an instance.
            // default(OhmPerMeter) holds 0 and so already meets the rule.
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
        public static OhmPerMeter operator +(OhmPerMeter left, OhmPerMeter right) => new(left.Value + right.Value);

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static OhmPerMeter operator -(OhmPerMeter left, OhmPerMeter right) => new(left.Value - right.Value);

        /// <summary>
        /// Implements the unary operator -.
        /// </summary>
        /// <param name="ohmPerMeter">A OhmPerMeter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static OhmPerMeter operator -(OhmPerMeter ohmPerMeter) => new(-ohmPerMeter.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="ohmPerMeter">The OhmPerMeter value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static OhmPerMeter operator *(OhmPerMeter ohmPerMeter, double scale) => new(ohmPerMeter.Value * scale);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="scale">Scale value.</param>
        /// <param name="ohmPerMeter">The OhmPerMeter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static OhmPerMeter operator *(double scale, OhmPerMeter ohmPerMeter) => new(scale * ohmPerMeter.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="ohmPerMeter">The Ohm per meter value.</param>
        /// <param name="meter">The meter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Ohm operator *(OhmPerMeter ohmPerMeter, Meter meter) => new(ohmPerMeter.Value * meter.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="meter">The meter value.</param>
        /// <param name="ohmPerMeter">The OhmPerMeter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Ohm operator *(Meter meter, OhmPerMeter ohmPerMeter) => new(meter.Value * ohmPerMeter.Value);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="ohmPerMeter">The OhmPerMeter value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static OhmPerMeter operator /(OhmPerMeter ohmPerMeter, double scale) => new(ohmPerMeter.Value / scale);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static double operator /(OhmPerMeter left, OhmPerMeter right) => left.Value / right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="OhmPerMeter"/> value.</param>
        /// <param name="right">The other <see cref="OhmPerMeter"/> value.</param>
        /// <remarks>
        ///     <see cref="OhmPerMeter"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in OhmPerMeter left, in OhmPerMeter right) => left.Value < right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="OhmPerMeter"/> value.</param>
        /// <param name="right">The other <see cref="OhmPerMeter"/> value.</param>
        /// <remarks>
        ///     <see cref="OhmPerMeter"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in OhmPerMeter left, in OhmPerMeter right) => left.Value > right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="OhmPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="OhmPerMeter"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThan(OhmPerMeter other, OhmPerMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="OhmPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="OhmPerMeter"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThanOrEqual(OhmPerMeter other, OhmPerMeter epsilon) =>
            Value.GreaterOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="OhmPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="OhmPerMeter"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThan(OhmPerMeter other, OhmPerMeter epsilon) => Value.Less(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="OhmPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="OhmPerMeter"/> has weak less than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThanOrEqual(OhmPerMeter other, OhmPerMeter epsilon) =>
            Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly OhmPerMeter MaxValue = new(9.007199254740991e+15);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        /// <remarks>
        ///     It will be difficult to argue what negative scalar means in terms of a pair specific resistance.
        ///     In our implementation, indeed a pair specific resistance cannot be negative.
        ///     Negative values for <see cref="OhmPerMeter"/> are allowed in order to represent negative components in complex numbers for impedance and admittance.  
        /// </remarks>
        public static readonly OhmPerMeter MinValue = new(-9.007199254740991e+15);

        /// <summary>
        /// Epsilon is used to apply tolerance for rounding error in operations.
        /// </summary>
        public static readonly OhmPerMeter Epsilon = new(InternationalSystemOfUnitsConstants.OhmPerMeter.Epsilon);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly OhmPerMeter Zero = new(0d);

        /// <summary>
        /// Value in string representation.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public bool Equals(OhmPerMeter other) => Value.Equals(other.Value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is OhmPerMeter other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="OhmPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool Equals(OhmPerMeter other, OhmPerMeter epsilon) =>
            Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// <inheritdoc cref="System.Math.Abs(int)" />
        /// </summary>
        /// <param name="ohmPerMeter">An <see cref="OhmPerMeter"/> value.</param>
        /// <returns>The value.</returns>
        [Pure]
        public static OhmPerMeter Abs(OhmPerMeter ohmPerMeter) => new(Math.Abs(ohmPerMeter.Value));

        /// <summary>
        /// The greater value of two.
        /// </summary>
        /// <param name="left">The left <see cref="OhmPerMeter"/> value.</param>
        /// <param name="right">The right <see cref="OhmPerMeter"/> value.</param>
        /// <returns>The max value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static OhmPerMeter Max(OhmPerMeter left, OhmPerMeter right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// The smaller value of two.
        /// </summary>
        /// <param name="left">The left <see cref="OhmPerMeter"/> value.</param>
        /// <param name="right">The right <see cref="OhmPerMeter"/> value.</param>
        /// <returns>The min value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static OhmPerMeter Min(OhmPerMeter left, OhmPerMeter right) => left.Value < right.Value ? left : right;
    }
}
