// The equality and comparison half of Temperature; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Temperature
    {
        /// <summary>
        /// Compares kelvin values exactly; for computed temperatures use the epsilon overloads
        /// below.
        /// </summary>
        public bool Equals(Temperature other) => Kelvin.Equals(other.Kelvin);
        /// <summary>
        /// The epsilon is a Temperature read in kelvin, so it acts as an allowed difference, not as
        /// a point on the scale.
        /// </summary>
        public bool Equals(Temperature other, Temperature epsilon) => Kelvin.Equals(other.Kelvin, epsilon.Kelvin);
        public bool GreaterThan(Temperature other, Temperature epsilon) => Kelvin.GreaterThan(other.Kelvin, epsilon.Kelvin);
        public bool GreaterThanOrEqual(Temperature other, Temperature epsilon) => Kelvin.GreaterThanOrEqual(other.Kelvin, epsilon.Kelvin);
        public bool LessThan(Temperature other, Temperature epsilon) => Kelvin.LessThan(other.Kelvin, epsilon.Kelvin);
        public bool LessThanOrEqual(Temperature other, Temperature epsilon) => Kelvin.LessThanOrEqual(other.Kelvin, epsilon.Kelvin);
        /// <summary>
        /// The hash follows the kelvin value, so it matches exact equality only.
        /// </summary>
        public override int GetHashCode() => Kelvin.GetHashCode();
        /// <summary>
        /// Exact, like Equals(Temperature); the operators apply no tolerance.
        /// </summary>
        public static bool operator ==(Temperature left, Temperature right) => left.Equals(right);
        public static bool operator !=(Temperature left, Temperature right) => !(left == right);
    }
}
