// The equality and comparison half of Money.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Money
    {
        /// <summary>
        /// Money compares by ConventionalUnits alone, with no epsilon, and GetHashCode hashes that
        /// same value.
        /// </summary>
        public bool Equals(Money other) => ConventionalUnits.Equals(other.ConventionalUnits);
        public override int GetHashCode() => ConventionalUnits.GetHashCode();
        /// <summary>
        /// Both == and != go through that Equals.
        /// </summary>
        public static bool operator ==(Money left, Money right) => left.Equals(right);
        public static bool operator !=(Money left, Money right) => !(left == right);
    }
}
