/*
 * Holds a finite, non-negative luminous intensity in candelas. Besides addition and a bare ratio,
 * it scales an intensity given per kilolumen by a total flux to get the total intensity.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class LuminousIntensity : ValueInInternationalSystemOfUnits
{
  private readonly double _valueInCandelas;

  private LuminousIntensity(double valueInCandelas)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInCandelas, nameof(valueInCandelas));
    Guard.ThrowIf.Argument.Negative(valueInCandelas, nameof(valueInCandelas));

    _valueInCandelas = valueInCandelas;
  }

  public static LuminousIntensity FromCandelas(double candelas) => new(candelas);

  protected internal override double ValueInSI => _valueInCandelas;

  public Units.Candela GetValueInCandelas() => new (_valueInCandelas);

  public static LuminousIntensity operator + (
    LuminousIntensity first, LuminousIntensity second) 
    => FromCandelas(first.ValueInSI + second.ValueInSI);
  
  /// <summary>
  /// Returns a plain double, so a zero divisor yields infinity or NaN rather than an exception from
  /// this type.
  /// </summary>
  public static double operator / (
    LuminousIntensity first, LuminousIntensity second) 
    => first.ValueInSI /  second.ValueInSI;

  /// <summary>
  /// Multiplies candelas per kilolumen by the flux in kilolumens, e.g. 200 with 3000 lm, which is 3
  /// klm, gives 600 cd.
  /// </summary>
  public static LuminousIntensity GetTotalLuminousIntensity(
    LuminousIntensity intensityToKiloLumen, LuminousFlux totalFlux)
  {
    Guard.ThrowIf.Argument.IsNull(intensityToKiloLumen, nameof(intensityToKiloLumen));
    Guard.ThrowIf.Argument.IsNull(totalFlux, nameof(totalFlux));

    return FromCandelas(intensityToKiloLumen.GetValueInCandelas().Value * totalFlux.GetValueInKiloLumens().Value);
  }
}
