/*
 * Wraps a non-negative Month count as an immutable interval, and defines arithmetic and ordering
 * against other intervals, raw Month values and DateTime. The internal constructor, TryCreate and
 * CreateOrThrow all apply the same month >= Month.Zero rule, so any interval built through them
 * holds a non-negative Month. Operators whose result cannot turn negative (interval + interval,
 * Max, Min) return a new interval. Those that may go negative (subtraction, negation, mixing with
 * a raw Month) return a bare Month instead. DateTime shifting and the ordering operators are
 * delegated to the Month operators.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    /// Represents a time interval measured in months.
    /// </summary>
    [PublicAPI]
    public readonly partial struct CalendarTimeInterval : IEquatable<CalendarTimeInterval>
    {
        public static readonly CalendarTimeInterval Zero = new(Month.Zero);

        public static readonly CalendarTimeInterval MaxValue = new(Month.MaxValue);

        /// <summary>
        /// Zero is the smallest value the constructor admits, so MinValue and Default share it;
        /// TryCreate also hands it out on failure.
        /// </summary>
        public static readonly CalendarTimeInterval MinValue = Zero;

        public static readonly CalendarTimeInterval Default = Zero;


        /// <summary>
        /// Fixed fractions of a year as month counts: 12, 6, 4 and 3.
        /// </summary>
        public static readonly CalendarTimeInterval Year        = new(ValueObjectsAccess.Month.FromMonth(12));
        public static readonly CalendarTimeInterval HalfYear    = new(ValueObjectsAccess.Month.FromMonth(6));
        public static readonly CalendarTimeInterval ThirdYear   = new(ValueObjectsAccess.Month.FromMonth(4));
        public static readonly CalendarTimeInterval QuarterYear = new(ValueObjectsAccess.Month.FromMonth(3));


        public readonly Month Month;


        /// <summary>
        /// TryCreate, CreateOrThrow, the static fields and every interval-returning operator end up
        /// here, so a negative Month raises ArgumentOutOfRangeException carrying the offending
        /// value.
        /// </summary>
        internal CalendarTimeInterval(Month month)
        {
            if (month < Month.Zero)
                throw new ArgumentOutOfRangeException(nameof(month), month, null);

            Month = month;
        }


        /// <summary>
        /// Tries to create a new <see cref="CalendarTimeInterval"/> with the given <paramref name="month"/> value.
        /// </summary>
        /// <param name="month">The month value.</param>
        /// <param name="calendarTimeInterval">Contains the created <see cref="CalendarTimeInterval"/> value if successful; otherwise an invalid value.</param>
        /// <returns>True if successful; otherwise false.</returns>
        [MustUseReturnValue]
        public static bool TryCreate(Month month, out CalendarTimeInterval calendarTimeInterval)
        {
            if (month < Month.Zero)
            {
                // On failure the out value is MinValue (zero months), which is itself a valid
                // interval, so a caller that ignores the false result silently gets zero rather
                // than an exception.
                calendarTimeInterval = MinValue;
                return false;
            }

            calendarTimeInterval = new CalendarTimeInterval(month);
            return true;
        }


        /// <summary>
        /// Throws ArgumentOutOfRangeException from the constructor for a negative month.
        /// </summary>
        [MustUseReturnValue]
        public static CalendarTimeInterval CreateOrThrow(Month month) => new(month);

        #region Operators

        /// <summary>
        /// Two non-negative Month values sum to a non-negative one, so wrapping the sum in a new
        /// interval passes the constructor's check.
        /// </summary>
        public static CalendarTimeInterval operator +(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return new CalendarTimeInterval(left.Month + right.Month);
        }

        /// <summary>
        /// Returns a bare Month because the difference may be negative: QuarterYear - Year gives 3
        /// - 12 = -9 months, which no interval may hold.
        /// </summary>
        public static Month operator -(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return left.Month - right.Month;
        }

        public static Month operator -(CalendarTimeInterval calendarTimeInterval)
        {
            return -calendarTimeInterval.Month;
        }

        public static Month operator +(CalendarTimeInterval calendarTimeInterval, Month month)
        {
            return calendarTimeInterval.Month + month;
        }

        public static Month operator +(Month month, CalendarTimeInterval calendarTimeInterval)
        {
            return month + calendarTimeInterval.Month;
        }

        public static Month operator -(CalendarTimeInterval calendarTimeInterval, Month month)
        {
            return calendarTimeInterval.Month - month;
        }

        public static Month operator -(Month month, CalendarTimeInterval calendarTimeInterval)
        {
            return month - calendarTimeInterval.Month;
        }

        /// <summary>
        /// Both orders of DateTime + interval forward to the Month operators with DateTime, so how
        /// the date is stepped is decided by Month.
        /// </summary>
        public static DateTime operator +(CalendarTimeInterval calendarTimeInterval, DateTime dateCalendarTimeInterval)
        {
            return dateCalendarTimeInterval + calendarTimeInterval.Month;
        }

        public static DateTime operator +(DateTime dateCalendarTimeInterval, CalendarTimeInterval calendarTimeInterval)
        {
            return calendarTimeInterval.Month + dateCalendarTimeInterval;
        }

        public static DateTime operator -(DateTime dateCalendarTimeInterval, CalendarTimeInterval calendarTimeInterval)
        {
            return dateCalendarTimeInterval - calendarTimeInterval.Month;
        }

        public static bool operator >(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return left.Month > right.Month;
        }

        public static bool operator <(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return left.Month < right.Month;
        }

        public static bool operator >=(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return left.Month >= right.Month;
        }

        public static bool operator <=(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return left.Month <= right.Month;
        }

        #endregion

        /// <summary>
        /// For a boxed value, only another CalendarTimeInterval can be equal, and it is compared
        /// through the typed Equals overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CalendarTimeInterval calendarTimeInterval)
                return Equals(calendarTimeInterval);

            return false;
        }


        #region Object Methods

        /// <summary>
        /// Picks the larger Month and rewraps it; both inputs are already non-negative, so the
        /// constructor check cannot fail here, and Min below works the same way.
        /// </summary>
        [Pure]
        public static CalendarTimeInterval Max(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return new CalendarTimeInterval(Month.Max(left.Month, right.Month));
        }


        [Pure]
        public static CalendarTimeInterval Min(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            return new CalendarTimeInterval(Month.Min(left.Month, right.Month));
        }

        #endregion
    }
}
