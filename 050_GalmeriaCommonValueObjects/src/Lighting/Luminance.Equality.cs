// The equality and comparison half of Luminance; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Lighting
{
    public readonly partial struct Luminance
    {
        /// <summary>
        /// Exact comparison of candela-per-square-metre values.
        /// </summary>
        public bool Equals(Luminance other) => CandelaPerSquareMeter.Equals(other.CandelaPerSquareMeter);
        /// <summary>
        /// The epsilon is a Luminance and is passed as its candela-per-square-metre value, the same
        /// unit as the compared values; GreaterThan, LessThan and their OrEqual forms follow the
        /// same pattern.
        /// </summary>
        public bool Equals(Luminance other, Luminance epsilon) => CandelaPerSquareMeter.Equals(other.CandelaPerSquareMeter, epsilon.CandelaPerSquareMeter);
        public bool GreaterThan(Luminance other, Luminance epsilon) => CandelaPerSquareMeter.GreaterThan(other.CandelaPerSquareMeter, epsilon.CandelaPerSquareMeter);
        public bool GreaterThanOrEqual(Luminance other, Luminance epsilon) => CandelaPerSquareMeter.GreaterThanOrEqual(other.CandelaPerSquareMeter, epsilon.CandelaPerSquareMeter);
        public bool LessThan(Luminance other, Luminance epsilon) => CandelaPerSquareMeter.LessThan(other.CandelaPerSquareMeter, epsilon.CandelaPerSquareMeter);
        public bool LessThanOrEqual(Luminance other, Luminance epsilon) => CandelaPerSquareMeter.LessThanOrEqual(other.CandelaPerSquareMeter, epsilon.CandelaPerSquareMeter);
        /// <summary>
        /// Agrees with exact Equals only, so luminances within an epsilon may hash apart.
        /// </summary>
        public override int GetHashCode() => CandelaPerSquareMeter.GetHashCode();
        /// <summary>
        /// No tolerance is applied.
        /// </summary>
        public static bool operator ==(Luminance left, Luminance right) => left.Equals(right);
        public static bool operator !=(Luminance left, Luminance right) => !(left == right);
    }
}
