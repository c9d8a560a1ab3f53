/*
 * Wraps a non-negative Meter as a comparison tolerance; negative values throw, and zero is
 * allowed.
 */
using Galmeria.Common.InternationalSystemOfUnits;


namespace Galmeria.Common.ValueObjects.Common
{
    public readonly struct LengthEpsilon
    {
        public LengthEpsilon(Meter meter)
        {
            if (meter.LessThan(in Meter.Zero, in Meter.Zero))
                throw new ArgumentOutOfRangeException(nameof(meter), meter, null);

            Value = meter;
        }


        public Meter Value { get; }
    }
}
