// The equality and comparison half of Pressure; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Pressure
    {
        /// <summary>
        /// Exact equality on the pascal value, with no tolerance; the hash code below agrees with
        /// this overload only.
        /// </summary>
        public bool Equals(Pressure other) => Pascal.Equals(other.Pascal);
        public bool Equals(Pressure other, Pressure epsilon) => Pascal.Equals(other.Pascal, epsilon.Pascal);
        /// <summary>
        /// The tolerance is a Pressure too, and only its pascal value reaches the unit's
        /// comparison.
        /// </summary>
        public bool GreaterThan(Pressure other, Pressure epsilon) => Pascal.GreaterThan(other.Pascal, epsilon.Pascal);
        public bool GreaterThanOrEqual(Pressure other, Pressure epsilon) => Pascal.GreaterThanOrEqual(other.Pascal, epsilon.Pascal);
        public bool LessThan(Pressure other, Pressure epsilon) => Pascal.LessThan(other.Pascal, epsilon.Pascal);
        public bool LessThanOrEqual(Pressure other, Pressure epsilon) => Pascal.LessThanOrEqual(other.Pascal, epsilon.Pascal);
        /// <summary>
        /// Hashes the pascal value, so pressures equal by the exact Equals hash alike, while two
        /// that match only within an epsilon may not.
        /// </summary>
        public override int GetHashCode() => Pascal.GetHashCode();
    }
}
