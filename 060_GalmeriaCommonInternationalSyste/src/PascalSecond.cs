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
    ///     Represents the dynamic viscosity in pascal-seconds (Pa·s).
    /// </summary>
    /// <remarks>
    ///     <see cref="PascalSecond"/> has weak equality operator semantics. It means that comparison is arbitrary and not obviously equal to the nonsensical result.
    ///     Dividing <see cref="PascalSecond"/> by <see cref="KilogramPerCubicMeter"/> gives <see cref="SquareMeterPerSecond"/>.
    ///     Epsilon is used in all comparison operations.
    /// </remarks>
    [PublicAPI]
    public readonly struct PascalSecond : IEquatable<PascalSecond>
    {
        /// <summary>
        /// Value is in pascal-seconds and may be negative, so subtraction, unary minus and scaling
        /// by a negative factor keep their sign. The &lt; and &gt; operators compare raw values
        /// with no tolerance and take their arguments by readonly reference. There are no &lt;=,
        /// &gt;=, == or != operators. Tolerant comparison needs the named methods with an explicit
        /// epsilon, such as Epsilon. Equals(other) and GetHashCode use exact double equality, so
        /// values that differ only by rounding are distinct keys. Max and Min return the right
        /// argument on a tie. Dividing by a density gives kinematic viscosity: 0.001 Pa·s / 1000
        /// kg/m³ gives 1e-06 m²/s. A result that small can fall within a tolerance of the same
        /// size, so comparing such results needs an epsilon of matching scale. Negating Zero stores
        /// -0.0, which equals Zero but prints as "-0" under the invariant culture.
        /// </summary>
        [SuppressMessage("ReSharper", "NotAccessedField.Local")]
        internal readonly double Value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PascalSecond" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal PascalSecond(double value)
        {
            // Every operator that returns a PascalSecond ends here, so an infinite or NaN result
            // is checked at this point. For example, 2 Pa·s / 0.0 gives positive infinity and 0
            // Pa·s / 0.0 gives NaN. MaxValue and MinValue are not applied, so any finite result is
            // stored even outside them. PascalSecond / PascalSecond returns a bare double and does
            // not pass through here, so dividing by Zero hands infinity or NaN straight to the
            // caller. Division by KilogramPerCubicMeter returns SquareMeterPerSecond and uses that
            // type's constructor.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            // Assigned only after the check, so a rejected value never reaches an instance.
            // default(PascalSecond) holds 0 and so already meets the rule.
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
        public static PascalSecond operator +(PascalSecond left, PascalSecond right) => new(left.Value + right.Value);

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static PascalSecond operator -(PascalSecond left, PascalSecond right) => new(left.Value - right.Value);

        /// <summary>
        /// Implements the unary operator -.
        /// </summary>
        /// <param name="pascalSecond">A PascalSecond value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static PascalSecond operator -(PascalSecond pascalSecond) => new(-pascalSecond.Value);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="pascalSecond">The PascalSecond value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalSecond operator *(PascalSecond pascalSecond, double scale) => new(pascalSecond.Value * scale);

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="scale">Scale value.</param>
        /// <param name="pascalSecond">The PascalSecond value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalSecond operator *(double scale, PascalSecond pascalSecond) => new(scale * pascalSecond.Value);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="pascalSecond">The PascalSecond value.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static PascalSecond operator /(PascalSecond pascalSecond, double scale) => new(pascalSecond.Value / scale);

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="left">The left <see cref="PascalSecond"/> value.</param>
        /// <param name="right">The right <see cref="PascalSecond"/> value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static double operator /(PascalSecond left, PascalSecond right) => left.Value / right.Value;

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="left">The left <see cref="PascalSecond"/> value.</param>
        /// <param name="right">The right <see cref="KilogramPerCubicMeter"/> value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static SquareMeterPerSecond operator /(PascalSecond left, KilogramPerCubicMeter right) =>
            new(left.Value / right.Value);


        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="PascalSecond"/> value.</param>
        /// <param name="right">The other <see cref="PascalSecond"/> value.</param>
        /// <remarks>
        ///     <see cref="PascalSecond"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in PascalSecond left, in PascalSecond right) => left.Value < right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="left">The left <see cref="PascalSecond"/> value.</param>
        /// <param name="right">The other <see cref="PascalSecond"/> value.</param>
        /// <remarks>
        ///     <see cref="PascalSecond"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in PascalSecond left, in PascalSecond right) => left.Value > right.Value;

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalSecond"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalSecond"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThan(PascalSecond other, PascalSecond epsilon) => Value.Greater(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalSecond"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalSecond"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThanOrEqual(PascalSecond other, PascalSecond epsilon) =>
            Value.GreaterOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalSecond"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalSecond"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThan(PascalSecond other, PascalSecond epsilon) => Value.Less(other.Value, epsilon.Value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another <see cref="PascalSecond"/> value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="PascalSecond"/> has weak less than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than or equal to the nonsensical result.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThanOrEqual(PascalSecond other, PascalSecond epsilon) =>
            Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly PascalSecond MaxValue = new(9.007199254740991e+15);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        /// <remarks>
        ///     A negative viscosity has no physical meaning, but we can use it for the internal calculations.  
        /// </remarks>
        public static readonly PascalSecond MinValue = new(-9.007199254740991e+15);

        /// <summary>
        /// Epsilon is used to apply tolerance for rounding error in operations.
        /// </summary>
        public static readonly PascalSecond Epsilon = new(InternationalSystemOfUnitsConstants.PascalSecond.Epsilon);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly PascalSecond Zero = new(0d);

        /// <summary>
        /// Value in string representation.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public bool Equals(PascalSecond other) => Value.Equals(other.Value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is PascalSecond other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another PascalSecond value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool Equals(PascalSecond other, PascalSecond epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// The absolute value of a <see cref="PascalSecond"/> value.
        /// </summary>
        /// <param name="pascal">An <see cref="PascalSecond"/> value.</param>
        /// <returns>The value.</returns>
        [Pure]
        public static PascalSecond Abs(PascalSecond pascal) => new(Math.Abs(pascal.Value));

        /// <summary>
        /// The greater value of two.
        /// </summary>
        /// <param name="left">The left <see cref="PascalSecond"/> value.</param>
        /// <param name="right">The right <see cref="PascalSecond"/> value.</param>
        /// <returns>The max value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static PascalSecond Max(PascalSecond left, PascalSecond right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// The smaller value of two.
        /// </summary>
        /// <param name="left">The left <see cref="PascalSecond"/> value.</param>
        /// <param name="right">The right <see cref="PascalSecond"/> value.</param>
        /// <returns>The min value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static PascalSecond Min(PascalSecond left, PascalSecond right) => left.Value < right.Value ? left : right;
    }
}
