/*
 * Holds a mass tolerance and refuses a negative Kilogram at construction, while zero passes
 * because zero is not less than zero.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common;

public readonly struct WeightEpsilon
{
    public Kilogram Value { get; }

    public WeightEpsilon(Kilogram kilogram)
    {
        if (kilogram.LessThan(Kilogram.Zero, Kilogram.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(kilogram), kilogram, null);
        }
        
        Value = kilogram;
    }
}
