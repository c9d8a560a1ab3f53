// The equality and comparison half of Current; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Electricity
{
    public readonly partial struct Current
    {
        /// <summary>
        /// Compares ampere values exactly.
        /// </summary>
        public bool Equals(Current other) => Ampere.Equals(other.Ampere);
        /// <summary>
        /// Use this overload for computed currents; the epsilon is a Current whose ampere value
        /// sets the tolerance.
        /// </summary>
        public bool Equals(Current other, Current epsilon) => Ampere.Equals(other.Ampere, epsilon.Ampere);
        public bool GreaterThan(Current other, Current epsilon) => Ampere.GreaterThan(other.Ampere, epsilon.Ampere);
        public bool GreaterThanOrEqual(Current other, Current epsilon) => Ampere.GreaterThanOrEqual(other.Ampere, epsilon.Ampere);
        public bool LessThan(Current other, Current epsilon) => Ampere.LessThan(other.Ampere, epsilon.Ampere);
        public bool LessThanOrEqual(Current other, Current epsilon) => Ampere.LessThanOrEqual(other.Ampere, epsilon.Ampere);
        /// <summary>
        /// Derived from the ampere value that exact Equals compares, so currents equal only within
        /// a tolerance can land in different hash buckets.
        /// </summary>
        public override int GetHashCode() => Ampere.GetHashCode();
        /// <summary>
        /// Exact; never uses a tolerance.
        /// </summary>
        public static bool operator ==(Current left, Current right) => left.Equals(right);
        public static bool operator !=(Current left, Current right) => !(left == right);
    }
}
