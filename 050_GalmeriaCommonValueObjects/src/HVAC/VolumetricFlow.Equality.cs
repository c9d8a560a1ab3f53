// The equality and comparison half of VolumetricFlow; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.HVAC
{
    public readonly partial struct VolumetricFlow
    {
        /// <summary>
        /// Compares the cubic-metre-per-second values exactly, with no tolerance.
        /// </summary>
        public bool Equals(VolumetricFlow other) => CubicMeterPerSecond.Equals(other.CubicMeterPerSecond);
        /// <summary>
        /// The tolerance is given as a VolumetricFlow, and its cubic-metre-per-second value is what
        /// reaches the comparison, here and in the ordered comparisons below.
        /// </summary>
        public bool Equals(VolumetricFlow other, VolumetricFlow epsilon) => CubicMeterPerSecond.Equals(other.CubicMeterPerSecond, epsilon.CubicMeterPerSecond);
        public bool GreaterThan(VolumetricFlow other, VolumetricFlow epsilon) => CubicMeterPerSecond.GreaterThan(other.CubicMeterPerSecond, epsilon.CubicMeterPerSecond);
        public bool GreaterThanOrEqual(VolumetricFlow other, VolumetricFlow epsilon) => CubicMeterPerSecond.GreaterThanOrEqual(other.CubicMeterPerSecond, epsilon.CubicMeterPerSecond);
        public bool LessThan(VolumetricFlow other, VolumetricFlow epsilon) => CubicMeterPerSecond.LessThan(other.CubicMeterPerSecond, epsilon.CubicMeterPerSecond);
        public bool LessThanOrEqual(VolumetricFlow other, VolumetricFlow epsilon) => CubicMeterPerSecond.LessThanOrEqual(other.CubicMeterPerSecond, epsilon.CubicMeterPerSecond);
        /// <summary>
        /// Matches exact Equals, so flows equal only within an epsilon can fall into different hash
        /// buckets, and sets and dictionaries treat them as distinct.
        /// </summary>
        public override int GetHashCode() => CubicMeterPerSecond.GetHashCode();
        /// <summary>
        /// Exact, like Equals(VolumetricFlow).
        /// </summary>
        public static bool operator ==(VolumetricFlow left, VolumetricFlow right) => left.Equals(right);
        public static bool operator !=(VolumetricFlow left, VolumetricFlow right) => !(left == right);
    }
}
