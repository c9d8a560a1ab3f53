/*
 * Holds a finite, non-negative illuminance in lux and converts from and to lumens per square foot
 * with one factor. Multiplying by an area gives a luminous flux, adding gives another
 * illumination, and dividing two illuminations gives an efficiency only when the first does not
 * exceed the second. Equals compares within an absolute tolerance in lux.
 */
using System;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class Illumination : ValueInInternationalSystemOfUnits
{
  /// <summary>
  /// Lux in one lumen per square foot, used as a multiplier on input and a divisor on output so the
  /// two conversions undo each other.
  /// </summary>
  private const double LumensOnSquareFeetToLux = 10.763910416709722;
  
  private readonly double _valueInLux;

  private Illumination(double valueInLux)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInLux, nameof(valueInLux));
    Guard.ThrowIf.Argument.Negative(valueInLux, nameof(valueInLux));

    _valueInLux = valueInLux;
  }

  public static Illumination FromLux(double valueInLux)
    => new(valueInLux);

  [PublicAPI]
  public static Illumination FromLumensToOnSquareFeet(double valueInLumensToOnSquareFeet)
    => FromLux(valueInLumensToOnSquareFeet * LumensOnSquareFeetToLux);

  protected internal override double ValueInSI => _valueInLux;
  
  /// <summary>
  /// Area in square metres times lux gives lumens, e.g. 20 and 50 give 1000 lm; both operand orders
  /// exist so the product commutes.
  /// </summary>
  public static LuminousFlux operator *(Square first, Illumination second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
  }

  public static LuminousFlux operator *(Illumination first, Square second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
  }

  public static Illumination operator + (Illumination first, Illumination second)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));

    return FromLux(first.ValueInSI + second.ValueInSI);
  }

  public static Efficiency operator / (Illumination first, Illumination second)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));

    // Keeps the ratio at or below 1, e.g. 300 over 500 lux gives 0.6, while 500 over 300 throws.
    if (first > second)
      throw new ArgumentException("dividend must be lower then divisor");

    return Efficiency.FromParts(first.ValueInSI / second.ValueInSI);
  }

  [PublicAPI]
  public bool Equals(Illumination illumination, Illumination epsilon)
  {
    Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
    Guard.ThrowIf.Argument.IsNull(illumination, nameof(illumination));

    // Reads the epsilon's lux directly instead of going through a difference object.
    return Math.Abs(_valueInLux - illumination._valueInLux) <= epsilon._valueInLux;
  }

  [PublicAPI]
  public Lux GetValueInLux()
    => new(_valueInLux);

  [PublicAPI]
  public LumensToSquareFeet GetValueInLumensToSquareFeet()
    => new(_valueInLux / LumensOnSquareFeetToLux);
}
