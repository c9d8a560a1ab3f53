/*
 * Holds a utilization rate as a fraction limited to the interval 0 to 1.5, created from parts,
 * percents or a parsed string, and every arithmetic result passes through the same check.
 * Multiplying by a luminous flux in either order scales it into a new flux, and the value can be
 * read back as parts or percents.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class LightUtilizationRate : ValueInInternationalSystemOfUnits
{
  private readonly double _valueInParts;

  private LightUtilizationRate(double valueInParts)
  {
    // Uses the InInterval extension for the bounds; a value beyond 1.5, such as 160 percent,
    // throws here.
    if (!valueInParts.InInterval(0, 1.5))
      throw new ArgumentException("efficiency value must be from 0 to 1.5");
    
    _valueInParts = valueInParts;
  }

  [PublicAPI]
  public static LightUtilizationRate FromParts(double valueInParts) 
    => new(valueInParts);
  
  public static LightUtilizationRate FromPercents(double valueInPercents) 
    => new(valueInPercents / 100);

  public static LightUtilizationRate Parse(string stringValue)
  {
    Guard.ThrowIf.Argument.IsNull(stringValue, nameof(stringValue));
    
    return FromParts(DoubleParser.Parse(stringValue));
  }

  protected internal override double ValueInSI => _valueInParts;

  public static LuminousFlux operator * (LightUtilizationRate first, LuminousFlux second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // Scales the flux, e.g. 0.6 times 1000 lm gives 600 lm.
    return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
  }

  public static LuminousFlux operator * (LuminousFlux first, LightUtilizationRate second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
  }

  public static LightUtilizationRate operator + (LightUtilizationRate first, LightUtilizationRate second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // The sum is checked again, so 0.9 plus 0.8 gives 1.7 and throws.
    return FromParts(first._valueInParts + second._valueInParts);
  }

  public static LightUtilizationRate operator * (double first, LightUtilizationRate second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));

    // Scaling by a plain number is range-checked the same way, e.g. 2 times 0.5 gives 1.0.
    return FromParts(first * second._valueInParts);
  }

  public Part GetValueInParts() => new (_valueInParts);
  
  public Percent GetValueInPercents() => new (_valueInParts * 100);
  
}
