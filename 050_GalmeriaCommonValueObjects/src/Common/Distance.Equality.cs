// The equality and comparison half of Distance; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Distance
    {
        /// <summary>
        /// As a struct there is no null case, and Equals compares the Meter values without an
        /// epsilon.
        /// </summary>
        public bool Equals(Distance other) => Meter.Equals(other.Meter);
        /// <summary>
        /// The epsilon is a Distance too, and only its Meter value is used as the tolerance.
        /// </summary>
        public bool Equals(Distance other, Distance epsilon) => Meter.Equals(other.Meter, epsilon.Meter);
        public bool GreaterThan(Distance other, Distance epsilon) => Meter.GreaterThan(other.Meter, epsilon.Meter);
        public bool GreaterThanOrEqual(Distance other, Distance epsilon) => Meter.GreaterThanOrEqual(other.Meter, epsilon.Meter);
        public bool LessThan(Distance other, Distance epsilon) => Meter.LessThan(other.Meter, epsilon.Meter);
        public bool LessThanOrEqual(Distance other, Distance epsilon) => Meter.LessThanOrEqual(other.Meter, epsilon.Meter);
        /// <summary>
        /// Hashes the same Meter value that Equals compares.
        /// </summary>
        public override int GetHashCode() => Meter.GetHashCode();
        /// <summary>
        /// Both == and != use the exact Equals, never an epsilon form.
        /// </summary>
        public static bool operator ==(Distance left, Distance right) => left.Equals(right);
        public static bool operator !=(Distance left, Distance right) => !(left == right);
    }
}
