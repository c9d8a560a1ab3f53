// The equality and comparison half of Power; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Electricity
{
    public readonly partial struct Power
    {
        /// <summary>
        /// Exact watt comparison, with no tolerance.
        /// </summary>
        public bool Equals(Power other) => Watt.Equals(other.Watt);
        /// <summary>
        /// The epsilon comes as a Power and is applied as its watt value.
        /// </summary>
        public bool Equals(Power other, Power epsilon) => Watt.Equals(other.Watt, epsilon.Watt);
        public bool GreaterThan(Power other, Power epsilon) => Watt.GreaterThan(other.Watt, epsilon.Watt);
        public bool GreaterThanOrEqual(Power other, Power epsilon) => Watt.GreaterThanOrEqual(other.Watt, epsilon.Watt);
        public bool LessThan(Power other, Power epsilon) => Watt.LessThan(other.Watt, epsilon.Watt);
        public bool LessThanOrEqual(Power other, Power epsilon) => Watt.LessThanOrEqual(other.Watt, epsilon.Watt);
        /// <summary>
        /// Agrees with exact Equals only; powers equal within an epsilon may hash apart.
        /// </summary>
        public override int GetHashCode() => Watt.GetHashCode();
        /// <summary>
        /// == and != are exact as well.
        /// </summary>
        public static bool operator ==(Power left, Power right) => left.Equals(right);
        public static bool operator !=(Power left, Power right) => !(left == right);
    }
}
