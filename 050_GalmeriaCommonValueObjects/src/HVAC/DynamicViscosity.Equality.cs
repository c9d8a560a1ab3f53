// The equality and comparison half of DynamicViscosity; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.HVAC
{
    public readonly partial struct DynamicViscosity
    {
        /// <summary>
        /// Exact comparison of the pascal-second values; values reached by separate calculations
        /// may differ slightly, so the epsilon overload suits those.
        /// </summary>
        public bool Equals(DynamicViscosity other) => PascalSecond.Equals(other.PascalSecond);
        /// <summary>
        /// The epsilon is a DynamicViscosity and is passed on in pascal-seconds, as it is in the
        /// ordered comparisons below.
        /// </summary>
        public bool Equals(DynamicViscosity other, DynamicViscosity epsilon) => PascalSecond.Equals(other.PascalSecond, epsilon.PascalSecond);
        public bool GreaterThan(DynamicViscosity other, DynamicViscosity epsilon) => PascalSecond.GreaterThan(other.PascalSecond, epsilon.PascalSecond);
        public bool GreaterThanOrEqual(DynamicViscosity other, DynamicViscosity epsilon) => PascalSecond.GreaterThanOrEqual(other.PascalSecond, epsilon.PascalSecond);
        public bool LessThan(DynamicViscosity other, DynamicViscosity epsilon) => PascalSecond.LessThan(other.PascalSecond, epsilon.PascalSecond);
        public bool LessThanOrEqual(DynamicViscosity other, DynamicViscosity epsilon) => PascalSecond.LessThanOrEqual(other.PascalSecond, epsilon.PascalSecond);
        /// <summary>
        /// Follows exact Equals, so viscosities equal only within a tolerance may hash differently.
        /// </summary>
        public override int GetHashCode() => PascalSecond.GetHashCode();
        /// <summary>
        /// The operators apply no tolerance.
        /// </summary>
        public static bool operator ==(DynamicViscosity left, DynamicViscosity right) => left.Equals(right);
        public static bool operator !=(DynamicViscosity left, DynamicViscosity right) => !(left == right);
    }
}
