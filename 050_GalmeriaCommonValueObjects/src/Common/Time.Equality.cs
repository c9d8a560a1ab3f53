// The equality and comparison half of Time; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Time
    {
        /// <summary>
        /// Exact equality of the values in seconds, with no tolerance.
        /// </summary>
        public bool Equals(Time other) => Second.Equals(other.Second);
        /// <summary>
        /// The tolerance comparisons take their epsilon as a Time and pass its seconds value to the
        /// unit's helper.
        /// </summary>
        public bool Equals(Time other, Time epsilon) => Second.Equals(other.Second, epsilon.Second);
        public bool GreaterThan(Time other, Time epsilon) => Second.GreaterThan(other.Second, epsilon.Second);
        public bool GreaterThanOrEqual(Time other, Time epsilon) => Second.GreaterThanOrEqual(other.Second, epsilon.Second);
        public bool LessThan(Time other, Time epsilon) => Second.LessThan(other.Second, epsilon.Second);
        public bool LessThanOrEqual(Time other, Time epsilon) => Second.LessThanOrEqual(other.Second, epsilon.Second);
        /// <summary>
        /// Consistent with exact Equals.
        /// </summary>
        public override int GetHashCode() => Second.GetHashCode();
        /// <summary>
        /// The operators use exact Equals, so two times that differ only by rounding are not ==.
        /// </summary>
        public static bool operator ==(Time left, Time right) => left.Equals(right);
        public static bool operator !=(Time left, Time right) => !(left == right);
    }
}
