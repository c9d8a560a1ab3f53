/*
 * Holds a non-negative KilogramPerCubicMeter used as a comparison tolerance. The constructor
 * rejects negative values using a zero-tolerance comparison, while zero itself is accepted.
 */
using Galmeria.Common.InternationalSystemOfUnits;


namespace Galmeria.Common.ValueObjects.Common
{
    public readonly struct DensityEpsilon
    {
        public DensityEpsilon(KilogramPerCubicMeter kilogramPerCubicMeter)
        {
            if (kilogramPerCubicMeter.LessThan(KilogramPerCubicMeter.Zero, KilogramPerCubicMeter.Zero))
                throw new ArgumentOutOfRangeException(nameof(kilogramPerCubicMeter), kilogramPerCubicMeter, null);

            Value = kilogramPerCubicMeter;
        }


        public KilogramPerCubicMeter Value { get; }
    }
}
