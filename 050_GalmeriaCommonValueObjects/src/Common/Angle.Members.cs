using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common;

public readonly partial struct Angle
{
    /// <summary>
    /// Brings the angle into 0 to 2π: Overflow wraps it round (−π/2 gives 3π/2), Trim clamps it to
    /// the nearer end, SymmetricToZero mirrors a negative angle first (−π/2 gives π/2) and then wraps.
    /// </summary>
    [Pure]
    public PrincipalAngle ToPrincipalAngle(AngleConversionStrategy strategy)
    {
        switch (strategy)
        {
            case AngleConversionStrategy.Trim:
                return new PrincipalAngle(Radian.Min(Radian.Max(Radian, Radian.Zero), Radian.TwoPi));
            case AngleConversionStrategy.Overflow:
            case AngleConversionStrategy.SymmetricToZero:
                var radian = (strategy == AngleConversionStrategy.SymmetricToZero ? Radian.Abs(Radian) : Radian) % Radian.TwoPi;
                return new PrincipalAngle(radian < Radian.Zero ? radian + Radian.TwoPi : radian);
            default:
                throw new ArgumentOutOfRangeException(nameof(strategy), strategy, null);
        }
    }
}
