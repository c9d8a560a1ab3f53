/*
 * Lists the choices ZeroVectorHandler maps to an outcome for zero-length vectors.
 */
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common;

[PublicAPI]
public enum ZeroVectorStrategy
{
    Throw,
    ReturnXAxis,
    ReturnYAxis,
    ReturnZAxis,
    SameZeroVectorForPositiveAndNegativeNormLength,
    ReturnInvalid
}
