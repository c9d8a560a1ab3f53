// The equality and comparison half of LinearWeight; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public sealed partial class LinearWeight
    {
        /// <summary>
        /// Returns false for null, while every epsilon overload below throws through Guard when
        /// other is null.
        /// </summary>
        public bool Equals(LinearWeight? other) => other is not null && KilogramPerMeter.Equals(other.KilogramPerMeter);

        public bool Equals(LinearWeight other, LinearWeightEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // Only epsilon.Value reaches the unit comparison.
            return KilogramPerMeter.Equals(other.KilogramPerMeter, epsilon.Value);
        }

        /// <summary>
        /// Each epsilon method checks other first, so a null fails in Guard before KilogramPerMeter
        /// is read.
        /// </summary>
        public bool GreaterThan(LinearWeight other, LinearWeightEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerMeter.GreaterThan(other.KilogramPerMeter, epsilon.Value);
        }

        public bool GreaterThanOrEqual(LinearWeight other, LinearWeightEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerMeter.GreaterThanOrEqual(other.KilogramPerMeter, epsilon.Value);
        }

        public bool LessThan(LinearWeight other, LinearWeightEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerMeter.LessThan(other.KilogramPerMeter, epsilon.Value);
        }

        public bool LessThanOrEqual(LinearWeight other, LinearWeightEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return KilogramPerMeter.LessThanOrEqual(other.KilogramPerMeter, epsilon.Value);
        }

        /// <summary>
        /// Hashes the same KilogramPerMeter value that Equals compares.
        /// </summary>
        public override int GetHashCode() => KilogramPerMeter.GetHashCode();
        /// <summary>
        /// When left is null the result is whether right is null too; otherwise Equals decides, and
        /// it treats a null right as unequal.
        /// </summary>
        public static bool operator ==(LinearWeight? left, LinearWeight? right) => left?.Equals(right) ?? right is null;
        /// <summary>
        /// The negation of ==, so it has the same null handling.
        /// </summary>
        public static bool operator !=(LinearWeight? left, LinearWeight? right) => !(left == right);
    }
}
