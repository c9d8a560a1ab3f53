using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    ///     Represents the non negative double scalar value.
    /// </summary>
    /// <remarks>
    ///     <see cref="NonNegativeScalar"/> has weak equality operator semantics. It means that comparison is arbitrary and not obviously equal to the nonsensical result.
    ///     Boundary operations and checks of values are skipped for the strictly implicit conversion in output direction.
    ///     Epsilon is used in all comparison operations.
    /// </remarks>
    [PublicAPI]
    public readonly struct NonNegativeScalar : IEquatable<NonNegativeScalar>
    {
        /// <summary>
        /// The value is private and leaves only through the implicit conversion to double, so the
        /// constructor checks below are the single gate for every instance. Only addition and
        /// multiplication are offered. Both keep a non-negative result from non-negative inputs, so
        /// neither can trip the sign check, although either can overflow to infinity.
        /// default(NonNegativeScalar) holds 0, which satisfies the invariant, and MinValue and Zero
        /// hold the same value. Equals(other) is exact double equality, so values that differ only
        /// by rounding are unequal. Tolerant comparison needs an explicit epsilon such as Epsilon
        /// (1e-06), and this type has no comparison operators at all.
        /// </summary>
        private readonly double _value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NonNegativeScalar" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal NonNegativeScalar(double value)
        {
            // Finiteness is checked first, so NaN is handled before the sign check; every ordered
            // comparison with NaN is false. A sum or product that passes the double range (about
            // 1.8e308) reaches this point as positive infinity.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));
            // Zero is the lower bound and is accepted, while anything below it throws. The
            // constructor is internal, so code outside this assembly gets instances only from the
            // static values and the operators.
            Guard.ThrowIf.Argument.Negative(value, nameof(value));

            // Assigned only after both checks pass, so a rejected value never reaches an instance.
            _value = value;
        }

        /// <summary>
        /// Implicitly converts given <see cref="NonNegativeScalar"/> value to <see cref="double"/> value.
        /// </summary>
        /// <param name="scalar">A scalar value.</param>
        public static implicit operator double(NonNegativeScalar scalar) => scalar._value;

        /// <summary>
        /// Adds scalar values.
        /// </summary>
        /// <param name="left">The first scalar value.</param>
        /// <param name="right">The other scalar value.</param>
        /// <returns>The added value.</returns>
        public static NonNegativeScalar operator +(NonNegativeScalar left, NonNegativeScalar right) =>
            new(left._value + right._value);

        /// <summary>
        /// Multiplies scalar values.
        /// </summary>
        /// <param name="left">The first scalar value.</param>
        /// <param name="right">The other scalar value.</param>
        /// <returns>The multiplied value.</returns>
        public static NonNegativeScalar operator *(NonNegativeScalar left, NonNegativeScalar right) =>
            new(left._value * right._value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another double scalar value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="NonNegativeScalar"/> has weak greater than operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than other result.
        ///     Boundary operations and checks of values are skipped for the strictly implicit conversion in output direction.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThan(NonNegativeScalar other, NonNegativeScalar epsilon) =>
            _value.Greater(other._value, epsilon._value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another double scalar value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="NonNegativeScalar"/> has weak greater than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously greater than or equal to the other result.
        ///     Boundary operations and checks of values are skipped for the strictly implicit conversion in output direction.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool GreaterThanOrEqual(NonNegativeScalar other, NonNegativeScalar epsilon) =>
            _value.GreaterOrEqual(other._value, epsilon._value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another double scalar value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="NonNegativeScalar"/> has weak less than operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than other result.
        ///     Boundary operations and checks of values are skipped for the strictly implicit conversion in output direction.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThan(NonNegativeScalar other, NonNegativeScalar epsilon) =>
            _value.Less(other._value, epsilon._value);

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="other">Another double scalar value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <remarks>
        ///     <see cref="NonNegativeScalar"/> has weak less than or equal operator semantics.
        ///     It means that comparison is arbitrary and not obviously less than or equal to other result.
        ///     Boundary operations and checks of values are skipped for the strictly implicit conversion in output direction.
        ///     Epsilon is used in all comparison operations.
        /// </remarks>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool LessThanOrEqual(NonNegativeScalar other, NonNegativeScalar epsilon) =>
            _value.LessOrEqual(other._value, epsilon._value);

        /// <summary>
        /// Compares two scalar values
        /// </summary>
        /// <param name="other">Another scalar value.</param>
        /// <param name="epsilon">The epsilon.</param>
        /// <returns>The comparison result.</returns>
        [Pure]
        public bool Equals(NonNegativeScalar other, NonNegativeScalar epsilon) =>
            _value.EqualsWithEpsilon(other._value, epsilon._value);

        /// <summary>
        /// Compares two scalar values
        /// </summary>
        /// <param name="other">Another scalar value.</param>
        /// <returns>The comparison result.</returns>
        public bool Equals(NonNegativeScalar other) => _value.Equals(other._value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is NonNegativeScalar other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => _value.GetHashCode();

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly NonNegativeScalar MaxValue = new(9.007199254740991e+15);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        public static readonly NonNegativeScalar MinValue = new(0d);

        /// <summary>
        /// Epsilon is used to apply tolerance for rounding error in operations.
        /// </summary>
        public static readonly NonNegativeScalar Epsilon = new(1e-06);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly NonNegativeScalar Zero = new(0d);
    }
}
