// The equality and comparison half of KinematicViscosity; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.HVAC
{
    public readonly partial struct KinematicViscosity
    {
        /// <summary>
        /// The square-metre-per-second values must match exactly, with no tolerance.
        /// </summary>
        public bool Equals(KinematicViscosity other) => SquareMeterPerSecond.Equals(other.SquareMeterPerSecond);
        /// <summary>
        /// The epsilon is a KinematicViscosity and only its square-metre-per-second value is used,
        /// so the tolerance is in the same unit as the compared values; the ordered comparisons
        /// below pass it the same way.
        /// </summary>
        public bool Equals(KinematicViscosity other, KinematicViscosity epsilon) => SquareMeterPerSecond.Equals(other.SquareMeterPerSecond, epsilon.SquareMeterPerSecond);
        public bool GreaterThan(KinematicViscosity other, KinematicViscosity epsilon) => SquareMeterPerSecond.GreaterThan(other.SquareMeterPerSecond, epsilon.SquareMeterPerSecond);
        public bool GreaterThanOrEqual(KinematicViscosity other, KinematicViscosity epsilon) => SquareMeterPerSecond.GreaterThanOrEqual(other.SquareMeterPerSecond, epsilon.SquareMeterPerSecond);
        public bool LessThan(KinematicViscosity other, KinematicViscosity epsilon) => SquareMeterPerSecond.LessThan(other.SquareMeterPerSecond, epsilon.SquareMeterPerSecond);
        public bool LessThanOrEqual(KinematicViscosity other, KinematicViscosity epsilon) => SquareMeterPerSecond.LessThanOrEqual(other.SquareMeterPerSecond, epsilon.SquareMeterPerSecond);
        /// <summary>
        /// Consistent with exact Equals, not with the tolerance overloads.
        /// </summary>
        public override int GetHashCode() => SquareMeterPerSecond.GetHashCode();
        /// <summary>
        /// Exact, so two values equal within an epsilon can still be unequal here.
        /// </summary>
        public static bool operator ==(KinematicViscosity left, KinematicViscosity right) => left.Equals(right);
        public static bool operator !=(KinematicViscosity left, KinematicViscosity right) => !(left == right);
    }
}
