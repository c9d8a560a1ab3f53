// The equality and comparison half of Length; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common
{
    public sealed partial class Length
    {
        /// <summary>
        /// Null gives false here, while the epsilon overloads below throw through Guard when other
        /// is null.
        /// </summary>
        public bool Equals(Length? other) => other is not null && Meter.Equals(other.Meter);

        public bool Equals(Length other, LengthEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // Only epsilon.Value reaches the unit comparison.
            return Meter.Equals(other.Meter, epsilon.Value);
        }

        public bool GreaterThan(Length other, LengthEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return Meter.GreaterThan(other.Meter, epsilon.Value);
        }

        public bool GreaterThanOrEqual(Length other, LengthEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return Meter.GreaterThanOrEqual(other.Meter, epsilon.Value);
        }

        public bool LessThanOrEqual(Length other, LengthEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return Meter.LessThanOrEqual(other.Meter, epsilon.Value);
        }

        /// <summary>
        /// Hashes the same Meter value that Equals compares.
        /// </summary>
        public override int GetHashCode() => Meter.GetHashCode();
        /// <summary>
        /// Two null lengths are equal and a null and a non-null one are not: a null left falls back
        /// to whether right is null, and a non-null left calls Equals, which returns false for
        /// null.
        /// </summary>
        public static bool operator ==(Length? left, Length? right) => left?.Equals(right) ?? right is null;
        public static bool operator !=(Length? left, Length? right) => !(left == right);
    }
}
