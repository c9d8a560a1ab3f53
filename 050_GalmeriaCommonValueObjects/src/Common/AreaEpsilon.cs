/*
 * Holds a non-negative square-meter tolerance. Unlike Area it accepts zero and values below twice
 * Epsilon, which is why Area.Epsilon uses this type.
 */
namespace Galmeria.Common.ValueObjects.Common;

public readonly struct AreaEpsilon
{
    public AreaEpsilon(InternationalSystemOfUnits.SquareMeter squareMeter)
    {
        if (squareMeter.LessThan(InternationalSystemOfUnits.SquareMeter.Zero,
                InternationalSystemOfUnits.SquareMeter.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(squareMeter), squareMeter, default);
        }

        Value = squareMeter;
    }

    public InternationalSystemOfUnits.SquareMeter Value { get; }
}
