/*
 * Holds a tolerance for PositiveScalar comparisons. The constructor rejects anything Less than
 * zero with zero tolerance, so zero itself is accepted.
 */
using System;
using Galmeria.Extensions;

namespace Galmeria.Common.InternationalSystemOfUnits;

public readonly struct PositiveScalarEpsilon
{
    public PositiveScalarEpsilon(double scalar)
    {
        if (scalar.Less(0, 0))
            throw new ArgumentOutOfRangeException(nameof(scalar), scalar, null);

        Value = scalar;
    }

    public double Value { get; }
}
