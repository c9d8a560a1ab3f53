/*
 * Holds a finite, non-negative luminous flux in lumens. The operators add fluxes, divide two
 * fluxes into a bare ratio, multiply by a count of items, and spread flux over an area into an
 * illumination in lux, with each typed result going back through a validating constructor.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class LuminousFlux : ValueInInternationalSystemOfUnits
{
  private const double LumensInKiloLumen = 1000.0;
  
  private readonly double _valueInLumens;

  private LuminousFlux(double valueInLumens)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInLumens, nameof(valueInLumens));
    Guard.ThrowIf.Argument.Negative(valueInLumens, nameof(valueInLumens));

    _valueInLumens = valueInLumens;
  }

  public static LuminousFlux FromLumens(double lumens) => new(lumens);

  protected internal override double ValueInSI => _valueInLumens;

  /// <summary>
  /// Returns a plain double with no check of its own, so a zero divisor yields infinity or NaN.
  /// </summary>
  public static double operator /(LuminousFlux first, LuminousFlux second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));
    
    return first.ValueInSI / second.ValueInSI;
  }

  public static LuminousFlux operator +(LuminousFlux first, LuminousFlux second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromLumens(first.ValueInSI + second.ValueInSI);
  }

  public static Illumination operator /(LuminousFlux first, Square second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // Lumens per square metre equal lux, e.g. 1000 lm over 20 m² gives 50 lux.
    return Illumination.FromLux(first.ValueInSI / second.ValueInSI);
  }

  public static LuminousFlux operator *(LuminousFlux first, Count second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // For example, 800 lm per item times 5 items gives 4000 lm.
    return FromLumens(first.ValueInSI * second.ValueInSI);
  }

  public Units.Lumen GetValueInLumens() => new (_valueInLumens);

  /// <summary>
  /// Divides by 1000, so 2500 lm reads as 2.5 klm.
  /// </summary>
  public Units.KiloLumen GetValueInKiloLumens() => new (_valueInLumens / LumensInKiloLumen);
  
}
