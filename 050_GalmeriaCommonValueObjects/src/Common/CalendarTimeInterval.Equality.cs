// The equality and comparison half of CalendarTimeInterval.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct CalendarTimeInterval
    {
        /// <summary>
        /// Intervals compare by their Month value only, and GetHashCode below hashes that same
        /// value.
        /// </summary>
        public bool Equals(CalendarTimeInterval other) => Month.Equals(other.Month);
        public override int GetHashCode() => Month.GetHashCode();
        public static bool operator ==(CalendarTimeInterval left, CalendarTimeInterval right) => left.Equals(right);
        public static bool operator !=(CalendarTimeInterval left, CalendarTimeInterval right) => !(left == right);
    }
}
