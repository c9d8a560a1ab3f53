/*
 * Turns a ZeroVectorStrategy into the outcome for a vector of zero length. The outcome is an
 * exception, one of the three axes, the zero vector, or a vector whose components are all NaN.
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common;

internal class ZeroVectorHandler
{
    [MustUseReturnValue]
    public static Vector3 Handle(ZeroVectorStrategy strategy)
    {
        // The discard arm catches values outside the enum, such as an integer cast to
        // ZeroVectorStrategy, and throws rather than returning a vector.
        return strategy switch
        {
            ZeroVectorStrategy.Throw => throw new DivideByZeroException("vector length is zero"),
            ZeroVectorStrategy.ReturnXAxis => Vector3.XAxis,
            ZeroVectorStrategy.ReturnYAxis => Vector3.YAxis,
            ZeroVectorStrategy.ReturnZAxis => Vector3.ZAxis,
            ZeroVectorStrategy.SameZeroVectorForPositiveAndNegativeNormLength => Vector3.Zero,
            ZeroVectorStrategy.ReturnInvalid => new Vector3(double.NaN, double.NaN, double.NaN),
            _ => throw new ArgumentOutOfRangeException(nameof(strategy), strategy, null)
        };
    }
}
