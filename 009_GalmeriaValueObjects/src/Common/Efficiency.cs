/*
 * Holds a fraction from 0 to 1, storing both the fraction and its percentage, entered as parts,
 * percents or text, with subtraction and an order-independent difference. Each value, including
 * subtraction results, passes the range check in the constructor.
 */
using System;
using Galmeria.Extensions;
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Efficiency : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInParts;
        private readonly double _valueInPercents;

        private Efficiency(double valueInParts)
        {
            // The range test uses the InInterval extension; FromPercents(85) arrives here as 0.85
            // and passes.
            if (!valueInParts.InInterval(0.0, 1.0))
            {
                throw new ArgumentException("efficiency value must be from 0 to 1");
            }

            _valueInParts = valueInParts;
            _valueInPercents = valueInParts * 100;
        }

        public static Efficiency FromParts(double valueInParts)
        {
            return new Efficiency(valueInParts);
        }

        public static Efficiency FromPercents(double valueInPercents)
        {
            return new Efficiency(valueInPercents / 100);
        }

        protected internal override double ValueInSI => _valueInParts;

        public static Efficiency Parse(string stringValue)
        {
            Guard.ThrowIf.Argument.IsNull(stringValue);

            // Text is read as parts, so "0.85" succeeds while "85" is read as 85 and fails the
            // range check.
            return FromParts(DoubleParser.Parse(stringValue));
        }

        public static Efficiency operator -(Efficiency first, Efficiency second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromParts(first.ValueInSI - second.ValueInSI);
        }

        public Part GetValueInParts() => new Part(_valueInParts);

        public Percent GetValueInPercents() => new Percent(_valueInPercents);

        [Pure]
        public Efficiency Difference(Efficiency other)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // Larger minus smaller keeps the subtraction inside the range, whereas a direct first
            // - second with a larger second would throw.
            return this > other ? this - other : other - this;
        }
    }
}
