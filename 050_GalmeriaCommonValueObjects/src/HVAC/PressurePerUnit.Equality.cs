// The equality and comparison half of PressurePerUnit; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.HVAC
{
    public readonly partial struct PressurePerUnit
    {
        /// <summary>
        /// Exact comparison of the pascal-per-metre values.
        /// </summary>
        public bool Equals(PressurePerUnit other) => PascalPerMeter.Equals(other.PascalPerMeter);
        /// <summary>
        /// Takes the tolerance as a PressurePerUnit and hands its pascal-per-metre value to the
        /// unit's comparison; each ordered comparison below does likewise.
        /// </summary>
        public bool Equals(PressurePerUnit other, PressurePerUnit epsilon) => PascalPerMeter.Equals(other.PascalPerMeter, epsilon.PascalPerMeter);
        public bool GreaterThan(PressurePerUnit other, PressurePerUnit epsilon) => PascalPerMeter.GreaterThan(other.PascalPerMeter, epsilon.PascalPerMeter);
        public bool GreaterThanOrEqual(PressurePerUnit other, PressurePerUnit epsilon) => PascalPerMeter.GreaterThanOrEqual(other.PascalPerMeter, epsilon.PascalPerMeter);
        public bool LessThan(PressurePerUnit other, PressurePerUnit epsilon) => PascalPerMeter.LessThan(other.PascalPerMeter, epsilon.PascalPerMeter);
        public bool LessThanOrEqual(PressurePerUnit other, PressurePerUnit epsilon) => PascalPerMeter.LessThanOrEqual(other.PascalPerMeter, epsilon.PascalPerMeter);
        /// <summary>
        /// Hashes the value that exact Equals compares, so values equal only within an epsilon may
        /// hash differently.
        /// </summary>
        public override int GetHashCode() => PascalPerMeter.GetHashCode();
        /// <summary>
        /// The operators compare exactly, with no epsilon.
        /// </summary>
        public static bool operator ==(PressurePerUnit left, PressurePerUnit right) => left.Equals(right);
        public static bool operator !=(PressurePerUnit left, PressurePerUnit right) => !(left == right);
    }
}
