// The equality and comparison half of PrincipalAngle; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct PrincipalAngle
    {
        /// <summary>
        /// The single-argument form calls Radian.Equals without an epsilon, unlike the overload
        /// below.
        /// </summary>
        public bool Equals(PrincipalAngle other) => Radian.Equals(other.Radian);
        /// <summary>
        /// The epsilon is a PrincipalAngle too, and only its Radian value is used as the tolerance.
        /// </summary>
        public bool Equals(PrincipalAngle other, PrincipalAngle epsilon) => Radian.Equals(other.Radian, epsilon.Radian);
        /// <summary>
        /// Order compares radian values directly, with no wrap-around: 6.2 radians counts as
        /// greater than 0.1 radians even though they lie close on the circle.
        /// </summary>
        public bool GreaterThan(PrincipalAngle other, PrincipalAngle epsilon) => Radian.GreaterThan(other.Radian, epsilon.Radian);
        public bool GreaterThanOrEqual(PrincipalAngle other, PrincipalAngle epsilon) => Radian.GreaterThanOrEqual(other.Radian, epsilon.Radian);
        public bool LessThan(PrincipalAngle other, PrincipalAngle epsilon) => Radian.LessThan(other.Radian, epsilon.Radian);
        public bool LessThanOrEqual(PrincipalAngle other, PrincipalAngle epsilon) => Radian.LessThanOrEqual(other.Radian, epsilon.Radian);
        /// <summary>
        /// Hashes the same Radian value that Equals compares.
        /// </summary>
        public override int GetHashCode() => Radian.GetHashCode();
        /// <summary>
        /// Both == and != use the exact Equals, never an epsilon form.
        /// </summary>
        public static bool operator ==(PrincipalAngle left, PrincipalAngle right) => left.Equals(right);
        public static bool operator !=(PrincipalAngle left, PrincipalAngle right) => !(left == right);
    }
}
