// The equality and comparison half of Voltage; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Electricity
{
    public readonly partial struct Voltage
    {
        /// <summary>
        /// Exact comparison of volt values, with no tolerance.
        /// </summary>
        public bool Equals(Voltage other) => Volt.Equals(other.Volt);
        /// <summary>
        /// The epsilon is a Voltage, and its volt value becomes the tolerance.
        /// </summary>
        public bool Equals(Voltage other, Voltage epsilon) => Volt.Equals(other.Volt, epsilon.Volt);
        public bool GreaterThan(Voltage other, Voltage epsilon) => Volt.GreaterThan(other.Volt, epsilon.Volt);
        public bool GreaterThanOrEqual(Voltage other, Voltage epsilon) => Volt.GreaterThanOrEqual(other.Volt, epsilon.Volt);
        public bool LessThan(Voltage other, Voltage epsilon) => Volt.LessThan(other.Volt, epsilon.Volt);
        public bool LessThanOrEqual(Voltage other, Voltage epsilon) => Volt.LessThanOrEqual(other.Volt, epsilon.Volt);
        /// <summary>
        /// Uses the same value as exact Equals, so voltages equal only within an epsilon may hash
        /// differently.
        /// </summary>
        public override int GetHashCode() => Volt.GetHashCode();
        /// <summary>
        /// Exact; use the epsilon overload for computed voltages.
        /// </summary>
        public static bool operator ==(Voltage left, Voltage right) => left.Equals(right);
        public static bool operator !=(Voltage left, Voltage right) => !(left == right);
    }
}
