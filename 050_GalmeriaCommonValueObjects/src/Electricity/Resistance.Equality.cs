// The equality and comparison half of Resistance; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Electricity
{
    public readonly partial struct Resistance
    {
        /// <summary>
        /// The ohm values must match exactly.
        /// </summary>
        public bool Equals(Resistance other) => Ohm.Equals(other.Ohm);
        /// <summary>
        /// The tolerance is a Resistance, and its ohm value is what the unit's comparison receives;
        /// the four ordered comparisons below pass it the same way.
        /// </summary>
        public bool Equals(Resistance other, Resistance epsilon) => Ohm.Equals(other.Ohm, epsilon.Ohm);
        public bool GreaterThan(Resistance other, Resistance epsilon) => Ohm.GreaterThan(other.Ohm, epsilon.Ohm);
        public bool GreaterThanOrEqual(Resistance other, Resistance epsilon) => Ohm.GreaterThanOrEqual(other.Ohm, epsilon.Ohm);
        public bool LessThan(Resistance other, Resistance epsilon) => Ohm.LessThan(other.Ohm, epsilon.Ohm);
        public bool LessThanOrEqual(Resistance other, Resistance epsilon) => Ohm.LessThanOrEqual(other.Ohm, epsilon.Ohm);
        /// <summary>
        /// Hashes the ohm value, which is consistent with exact Equals but not with the epsilon
        /// overloads.
        /// </summary>
        public override int GetHashCode() => Ohm.GetHashCode();
        public static bool operator ==(Resistance left, Resistance right) => left.Equals(right);
        public static bool operator !=(Resistance left, Resistance right) => !(left == right);
    }
}
