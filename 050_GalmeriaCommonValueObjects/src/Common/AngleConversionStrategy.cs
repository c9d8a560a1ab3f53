/*
 * Lists angle conversion choices; TrimInRange is an alias carrying Trim's value.
 */
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common;

[PublicAPI]
public enum AngleConversionStrategy
{
    Overflow,
    Trim,
    TrimInRange = Trim,
    SymmetricToZero
}
