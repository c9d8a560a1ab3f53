using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits
{
    /// <summary>
    ///     Represents the months.
    /// </summary>
    /// <remarks>
    ///     We want to have a possibility to measure time in months. Month is not the official unit of SI and we have to define it explicitly.
    ///     We use a date shift operation to convert <see cref="Month"/> into/from <see cref="DateTime"/> when dealing with
    ///     these two different time-measuring systems, so that our understanding of <see cref="Month"/> strictly corresponds to
    ///     <see cref="DateTime.AddMonths(int)"/>.
    /// </remarks>
    [PublicAPI]
    public readonly struct Month : IEquatable<Month>
    {
        [SuppressMessage("ReSharper", "NotAccessedField.Local")]
        internal readonly int Value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Month" /> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        internal Month(int value) => Value = value;

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Month operator +(Month left, Month right) => new(checked(left.Value + right.Value));

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Month operator -(Month left, Month right) => new(checked(left.Value - right.Value));

        /// <summary>
        /// Implements the unary operator -.
        /// </summary>
        /// <param name="month">A month value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="OverflowException">Operation leads to an overflow.</exception>
        public static Month operator -(Month month) => new(checked(0 - month.Value));

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="month">Time interval in months.</param>
        /// <param name="dateTime">Time point expressed by system clock.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">The resulting date is out of range.</exception>
        public static DateTime operator +(Month month, DateTime dateTime) => dateTime.AddMonths(month.Value);

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="dateTime">Time point expressed by system clock.</param>
        /// <param name="month">Time interval in months.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">The resulting date is out of range.</exception>
        public static DateTime operator +(DateTime dateTime, Month month) => dateTime.AddMonths(month.Value);

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="dateTime">Time point expressed by system clock.</param>
        /// <param name="month">Time interval in months.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">The resulting date is out of range.</exception>
        public static DateTime operator -(DateTime dateTime, Month month) => dateTime.AddMonths(-month.Value);

        /// <summary>
        /// Implements the operator greater than.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>The result of comparison.</returns>
        public static bool operator >(Month left, Month right) => left.Value > right.Value;

        /// <summary>
        /// Implements the operator less than.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>The result of comparison.</returns>
        public static bool operator <(Month left, Month right) => left.Value < right.Value;

        /// <summary>
        /// Implements the operator greater than or equal.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>The result of comparison.</returns>
        public static bool operator >=(Month left, Month right) => left.Value >= right.Value;

        /// <summary>
        /// Implements the operator less than or equal.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>The result of comparison.</returns>
        public static bool operator <=(Month left, Month right) => left.Value <= right.Value;

        /// <summary>
        /// Maximum possible value.
        /// </summary>
        public static readonly Month MaxValue = new(int.MaxValue);

        /// <summary>
        /// Minimum possible value.
        /// </summary>
        public static readonly Month MinValue = new(int.MinValue);

        /// <summary>
        /// Zero value.
        /// </summary>
        public static readonly Month Zero = new(0);

        /// <summary>
        /// Value in string representation.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public bool Equals(Month other) => Value.Equals(other.Value);

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is Month other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// The absolute value of a <see cref="Month"/> value.
        /// </summary>
        /// <param name="month">A month value.</param>
        /// <returns>The value.</returns>
        [Pure]
        public static Month Abs(Month month) => new(Math.Abs(month.Value));

        /// <summary>
        /// The greater value of two.
        /// </summary>
        /// <param name="left">The left month value.</param>
        /// <param name="right">The right month value.</param>
        /// <returns>The <see cref="Month"/> max value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Month Max(Month left, Month right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// The smaller value of two.
        /// </summary>
        /// <param name="left">The left month value.</param>
        /// <param name="right">The right month value.</param>
        /// <returns>The <see cref="Month"/> min value.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Month Min(Month left, Month right) => left.Value < right.Value ? left : right;
    }
}
