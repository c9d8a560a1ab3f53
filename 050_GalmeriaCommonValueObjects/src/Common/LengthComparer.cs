/*
 * Treats two lengths as equal when their meter values, truncated toward zero to a fixed number of
 * decimals (5 by default), match; e.g. 1.234569 and 1.234561 both become 1.23456. Hashing uses the
 * same truncated value, so it stays consistent with Equals.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;


namespace Galmeria.Common.ValueObjects.Common
{
    public sealed class LengthComparer : IEqualityComparer<Length>
    {
        private readonly int _decimals;

        public LengthComparer() : this(5)
        {
        }

        public LengthComparer(int decimals)
        {
            _decimals = decimals;
        }

        public bool Equals(Length left, Length right)
        {
            // The same reference, including both null, is equal; exactly one null is not.
            if (ReferenceEquals(left, right))
                return true;

            if (left is null)
                return false;

            if (right is null)
                return false;

            double leftRounded = Rounded(left);
            double rightRounded = Rounded(right);

            return leftRounded.Equals(rightRounded);
        }

        public int GetHashCode(Length obj) => Rounded(obj).GetHashCode();

        private double Rounded(Length obj) => Math.Round(ValueObjectsAccess.Meter.ValueInMeter(obj.Meter), _decimals, MidpointRounding.ToZero);
    }
}
