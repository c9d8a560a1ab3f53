// The equality and comparison half of Density; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public sealed partial class Density
    {
        /// <summary>
        /// Returns false for null, while every epsilon overload below throws through Guard when
        /// other is null.
        /// </summary>
        public bool Equals(Density? other) => other is not null && KilogramPerCubicMeter.Equals(other.KilogramPerCubicMeter);

        public bool Equals(Density other, DensityEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // Only epsilon.Value reaches the unit comparison.
            return KilogramPerCubicMeter.Equals(other.KilogramPerCubicMeter, epsilon.Value);
        }

        public bool GreaterThan(Density other, DensityEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerCubicMeter.GreaterThan(other.KilogramPerCubicMeter, epsilon.Value);
        }

        public bool GreaterThanOrEqual(Density other, DensityEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerCubicMeter.GreaterThanOrEqual(other.KilogramPerCubicMeter, epsilon.Value);
        }

        public bool LessThan(Density other, DensityEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerCubicMeter.LessThan(other.KilogramPerCubicMeter, epsilon.Value);
        }

        public bool LessThanOrEqual(Density other, DensityEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerCubicMeter.LessThanOrEqual(other.KilogramPerCubicMeter, epsilon.Value);
        }

        /// <summary>
        /// Hashes the same KilogramPerCubicMeter value that Equals compares.
        /// </summary>
        public override int GetHashCode() => KilogramPerCubicMeter.GetHashCode();
        /// <summary>
        /// When left is null the result is whether right is null too; otherwise Equals decides, and
        /// it treats a null right as unequal.
        /// </summary>
        public static bool operator ==(Density? left, Density? right) => left?.Equals(right) ?? right is null;
        /// <summary>
        /// The negation of ==, so it has the same null handling.
        /// </summary>
        public static bool operator !=(Density? left, Density? right) => !(left == right);
    }
}
