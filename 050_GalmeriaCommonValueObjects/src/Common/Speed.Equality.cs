// The equality and comparison half of Speed; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Speed
    {
        /// <summary>
        /// Compares the stored metre-per-second values exactly, with no tolerance, so speeds
        /// computed by different routes can differ in their last digits.
        /// </summary>
        public bool Equals(Speed other) => MeterPerSecond.Equals(other.MeterPerSecond);
        /// <summary>
        /// The tolerance is itself a Speed; only its metre-per-second value reaches the comparison.
        /// </summary>
        public bool Equals(Speed other, Speed epsilon) => MeterPerSecond.Equals(other.MeterPerSecond, epsilon.MeterPerSecond);
        public bool GreaterThan(Speed other, Speed epsilon) => MeterPerSecond.GreaterThan(other.MeterPerSecond, epsilon.MeterPerSecond);
        public bool GreaterThanOrEqual(Speed other, Speed epsilon) => MeterPerSecond.GreaterThanOrEqual(other.MeterPerSecond, epsilon.MeterPerSecond);
        public bool LessThan(Speed other, Speed epsilon) => MeterPerSecond.LessThan(other.MeterPerSecond, epsilon.MeterPerSecond);
        public bool LessThanOrEqual(Speed other, Speed epsilon) => MeterPerSecond.LessThanOrEqual(other.MeterPerSecond, epsilon.MeterPerSecond);
        /// <summary>
        /// Built from the same value that exact Equals uses, so speeds equal only within an epsilon
        /// may hash differently.
        /// </summary>
        public override int GetHashCode() => MeterPerSecond.GetHashCode();
        public static bool operator ==(Speed left, Speed right) => left.Equals(right);
        public static bool operator !=(Speed left, Speed right) => !(left == right);
    }
}
