using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    ///     Represents the stress change per length.
    /// </summary>
    /// <remarks>
    ///     <see cref="PascalPerMeter"/> has weak equality operator semantics. It means that comparison is arbitrary and not obviously equal to the nonsensical result.
    ///     There are no units for specific stress in SI. Stress has the same unit Pascal. <see cref="PascalPerMeter"/> is a more physical measure that includes the length information.
    ///     Epsilon is used in all comparison operations.
    /// </remarks>
    [PublicAPI]
    public readonly struct PascalPerMeter : IEquatable<PascalPerMeter>
    {
        /// <summary>
        /// Value is in pascals per meter and may be negative, so subtraction, unary minus and
        /// scaling by a negative factor keep their sign. The &lt; and &gt; operators compare raw
        /// values with no tolerance and take their arguments by readonly reference. There are no
        /// &lt;=, &gt;=, == or != operators. Tolerant comparison needs the named methods with an
        /// explicit epsilon, such as Epsilon. Equals(other) and GetHashCode use exact double
        /// equality, so gradients that differ only by rounding are distinct. Max and Min return the
        /// right argument on a tie. Multiplying by a length gives a pressure in either operand
        /// order: 200 Pa/m × 3 m gives 600 Pa. The reverse step is Pascal / Meter, so 600 Pa / 3 m
        /// gives 200 Pa/m. A 0.0 length gives Zero times the gradient. Negating Zero stores -0.0,
        /// which equals Zero but prints as "-0" under the invariant culture.
        /// </summary>
        [SuppressMessage("ReSharper", "NotAccessedField.Local")]
        internal readonly double Value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PascalPerMeter" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal PascalPerMeter(double value)
        {
            // Every operator that returns a PascalPerMeter ends here, including Pascal / Meter. An
            // infinite or NaN result is therefore checked at this point: 600 Pa / 0 m gives
            // positive infinity and 0 Pa / 0 m gives NaN. MaxValue and MinValue are not applied,
            // so any finite result is stored even outside them. PascalPerMeter / PascalPerMeter
            // returns a bare double and does not pass through here, so dividing by Zero hands
            // infinity or NaN straight to the caller. The products with Meter return Pascal and
            // use that type's constructor.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            // Assigned only after the check, so a rejected value never reaches an instance.
            // default(PascalPerMeter) holds 0 and so already meets the rule.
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
        public static PascalPerMeter operator +(PascalPerMeter left, PascalPerMeter right) =>
            new(left.Value + right.Value);

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static PascalPerMeter operator -(PascalPerMeter left, PascalPerMeter right) =>
            new(left.Value - right.Value);

        /// <summary>
        /// Implements the unary operator -.
        /// </summary>
        /// <param name="pascal">A PascalPerMeter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static PascalPerMeter operator -(PascalPerMeter pascal) => new(-pascal.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="pascal">The PascalPerMeter value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalPerMeter operator *(PascalPerMeter pascal, double scale) => new(pascal.Value * scale);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="scale">Scale value.</param>
        /// <param name="pascal">The PascalPerMeter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalPerMeter operator *(double scale, PascalPerMeter pascal) => new(scale * pascal.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="pascalPerMeter">The pascal per meter value.</param>
        /// <param name="meter">The meter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Pascal operator *(PascalPerMeter pascalPerMeter, Meter meter) => new(pascalPerMeter.Value * meter.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="meter">The meter value.</param>
        /// <param name="pascalPerMeter">The pascal per meter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Pascal operator *(Meter meter, PascalPerMeter pascalPerMeter) => new(meter.Value * pascalPerMeter.Value);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="pascal">The PascalPerMeter value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalPerMeter operator /(PascalPerMeter pascal, double scale) => new(pascal.Value / scale);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static double operator /(PascalPerMeter left, PascalPerMeter right) => left.Value / right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="PascalPerMeter"/> value.</param>
        /// <param name="right">The other <see cref="PascalPerMeter"/> value.</param>
        /// <remarks>
        ///     <see cref="PascalPerMeter"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in PascalPerMeter left, in PascalPerMeter right) => left.Value < right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="PascalPerMeter"/> value.</param>
        /// <param name="right">The other <see cref="PascalPerMeter"/> value.</param>
        /// <remarks>
        ///     <see cref="PascalPerMeter"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in PascalPerMeter left, in PascalPerMeter right) => left.Value > right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalPerMeter"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThan(PascalPerMeter other, PascalPerMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalPerMeter"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThanOrEqual(PascalPerMeter other, PascalPerMeter epsilon) =>
            Value.GreaterOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalPerMeter"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThan(PascalPerMeter other, PascalPerMeter epsilon) => Value.Less(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalPerMeter"/> has weak less than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThanOrEqual(PascalPerMeter other, PascalPerMeter epsilon) =>
            Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly PascalPerMeter MaxValue = new(9.007199254740991e+15);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        /// <remarks>
        ///     It will be difficult to argue what negative scalar means in terms of a stretch per length.
        ///     In our implementation, indeed a gradient of stress cannot be measured by a negative value.
        ///     But we can use it for the internal calculations.  
        /// </remarks>
        public static readonly PascalPerMeter MinValue = new(-9.007199254740991e+15);

        /// <summary>
        /// Epsilon is used to apply tolerance for rounding error in operations.
        /// </summary>
        public static readonly PascalPerMeter Epsilon = new(InternationalSystemOfUnitsConstants.PascalPerMeter.Epsilon);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly PascalPerMeter Zero = new(0d);

        /// <summary>
        /// Value in string representation.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public bool Equals(PascalPerMeter other) => Value.Equals(other.Value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is PascalPerMeter other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">The other <see cref="PascalPerMeter"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool Equals(PascalPerMeter other, PascalPerMeter epsilon) =>
            Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// The absolute value of a <see cref="PascalPerMeter"/> value.
        /// </summary>
        /// <param name="pascal">A <see cref="PascalPerMeter"/> value.</param>
        /// <returns>The value.</returns>
        [Pure]
        public static PascalPerMeter Abs(PascalPerMeter pascal) => new(Math.Abs(pascal.Value));

        /// <summary>
        /// The greater value of two.
        /// </summary>
        /// <param name="left">The left <see cref="PascalPerMeter"/> value.</param>
        /// <param name="right">The right <see cref="PascalPerMeter"/> value.</param>
        /// <returns>The max value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static PascalPerMeter Max(PascalPerMeter left, PascalPerMeter right) =>
            left.Value > right.Value ? left : right;

        /// <summary>
        /// The smaller value of two.
        /// </summary>
        /// <param name="left">The left <see cref="PascalPerMeter"/> value.</param>
        /// <param name="right">The right <see cref="PascalPerMeter"/> value.</param>
        /// <returns>The min value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static PascalPerMeter Min(PascalPerMeter left, PascalPerMeter right) =>
            left.Value < right.Value ? left : right;
    }
}
