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
    ///     Represents the measure of pressure, stress, Young's modulus, and ultimate tensile strength.
    /// </summary>
    /// <remarks>
    ///     <see cref="Pascal"/> has weak equality operator semantics. It means that comparison is arbitrary and not obviously equal to the nonsensical result.
    ///     In our model Pascal is the SI unit of pressure. The derived unit of pressure is newton per square meter.
    ///     Negative value of a pressure value is not a contradictory situation: an underpressure (vacuum) can be depicted using minus sign
    ///     in order to indicate that it is measured in comparison with the environment pressure.
    ///     Epsilon is used in all comparison operations.
    /// </remarks>
    [PublicAPI]
    public readonly struct Pascal : IEquatable<Pascal>
    {
        /// <summary>
        /// Value is in pascals and may be negative, so subtraction, unary minus and scaling by a
        /// negative factor keep their sign. The &lt; and &gt; operators compare raw values with no
        /// tolerance and take their arguments by readonly reference. There are no &lt;=, &gt;=, ==
        /// or != operators. The named comparison methods take an explicit epsilon, such as Epsilon
        /// (1e-06 Pa). Equals(other) and GetHashCode use exact double equality, so results that
        /// differ only by rounding are distinct keys. Max and Min return the right argument on a
        /// tie. Dividing by a length gives a gradient: 600 Pa / 3 m gives 200 Pa/m. Multiplying
        /// that gradient by 3 m gives 600 Pa again. Negating Zero stores -0.0, which equals Zero
        /// but prints as "-0" under the invariant culture.
        /// </summary>
        [SuppressMessage("ReSharper", "NotAccessedField.Local")]
        internal readonly double Value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Pascal" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal Pascal(double value)
        {
            // Every operator that returns a Pascal ends here, including PascalPerMeter × Meter, so
            // an infinite or NaN result is checked at this point. For example, 600 Pa / 0.0 gives
            // positive infinity and 0 Pa / 0.0 gives NaN. MaxValue and MinValue are not applied,
            // so any finite result is stored even outside them. Pascal / Pascal returns a bare
            // double and does not pass through here, so dividing by Zero hands infinity or NaN
            // straight to the caller.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            // Assigned only after the check, so a rejected value never reaches an instance.
            // default(Pascal) holds 0 and so already meets the rule.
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
        public static Pascal operator +(Pascal left, Pascal right) => new(left.Value + right.Value);

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static Pascal operator -(Pascal left, Pascal right) => new(left.Value - right.Value);

        /// <summary>
        /// Implements the unary operator -.
        /// </summary>
        /// <param name="pascal">A Pascal value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static Pascal operator -(Pascal pascal) => new(-pascal.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="pascal">The pascal value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Pascal operator *(Pascal pascal, double scale) => new(pascal.Value * scale);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="scale">Scale value.</param>
        /// <param name="pascal">The pascal value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Pascal operator *(double scale, Pascal pascal) => new(scale * pascal.Value);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="pascal">The pascal value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Pascal operator /(Pascal pascal, double scale) => new(pascal.Value / scale);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static double operator /(Pascal left, Pascal right) => left.Value / right.Value;

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="pascal">The pascal value.</param>
        /// <param name="meter">The meter value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalPerMeter operator /(Pascal pascal, Meter meter) => new(pascal.Value / meter.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="Pascal"/> value.</param>
        /// <param name="right">The other <see cref="Pascal"/> value.</param>
        /// <remarks>
        ///     <see cref="Pascal"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Pascal left, in Pascal right) => left.Value < right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="Pascal"/> value.</param>
        /// <param name="right">The other <see cref="Pascal"/> value.</param>
        /// <remarks>
        ///     <see cref="Pascal"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Pascal left, in Pascal right) => left.Value > right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Pascal"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Pascal"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThan(Pascal other, Pascal epsilon) => Value.Greater(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Pascal"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Pascal"/> has weak greater than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThanOrEqual(Pascal other, Pascal epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Pascal"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Pascal"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThan(Pascal other, Pascal epsilon) => Value.Less(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Pascal"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="Pascal"/> has weak less than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThanOrEqual(Pascal other, Pascal epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly Pascal MaxValue = new(InternationalSystemOfUnitsConstants.Pascal.MaxValue);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        /// <remarks>
        ///     It will be difficult to argue what negative scalar means in terms of stress and pressure.
        ///     In our internal implementation, indeed pressure cannot be negative.
        ///     But we can use it for the internal calculations.  
        /// </remarks>
        public static readonly Pascal MinValue = new(InternationalSystemOfUnitsConstants.Pascal.MinValue);

        /// <summary>
        /// Epsilon is used to apply tolerance for rounding error in operations.
        /// </summary>
        public static readonly Pascal Epsilon = new(1e-06);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly Pascal Zero = new(0d);

        /// <summary>
        /// Value in string representation.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public bool Equals(Pascal other) => Value.Equals(other.Value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is Pascal other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="Pascal"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool Equals(Pascal other, Pascal epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// The absolute value of a <see cref="Pascal"/> value.
        /// </summary>
        /// <param name="pascal">An <see cref="Pascal"/> value.</param>
        /// <returns>The value.</returns>
        [Pure]
        public static Pascal Abs(Pascal pascal) => new(Math.Abs(pascal.Value));

        /// <summary>
        /// The greater value of two.
        /// </summary>
        /// <param name="left">The left <see cref="Pascal"/> value.</param>
        /// <param name="right">The right <see cref="Pascal"/> value.</param>
        /// <returns>The max value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Pascal Max(Pascal left, Pascal right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// The smaller value of two.
        /// </summary>
        /// <param name="left">The left <see cref="Pascal"/> value.</param>
        /// <param name="right">The right <see cref="Pascal"/> value.</param>
        /// <returns>The min value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Pascal Min(Pascal left, Pascal right) => left.Value < right.Value ? left : right;
    }
}
