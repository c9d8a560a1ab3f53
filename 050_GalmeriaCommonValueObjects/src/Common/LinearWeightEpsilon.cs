/*
 * Holds a kilogram-per-meter tolerance that may be zero or positive, unlike LinearWeight, which
 * needs at least twice the epsilon.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    public readonly struct LinearWeightEpsilon
    {
        public LinearWeightEpsilon(KilogramPerMeter kilogramPerMeter)
        {
            // Only strictly negative values throw.
            if (kilogramPerMeter.LessThan(KilogramPerMeter.Zero, KilogramPerMeter.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(kilogramPerMeter), kilogramPerMeter, null);
            }

            Value = kilogramPerMeter;
        }
        
        public KilogramPerMeter Value { get; }
    }
}
