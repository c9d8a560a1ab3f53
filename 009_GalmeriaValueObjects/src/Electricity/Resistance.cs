/*
 * Holds a finite, non-negative resistance in ohms. The operators multiply, add and divide
 * resistances or scale them by a plain number, and each result is returned through FromOhms, so a
 * negative, infinite or NaN result throws instead of being stored; Equals compares within an
 * absolute tolerance.
 */
using System;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class Resistance : ValueInInternationalSystemOfUnits
{
  private readonly double _valueInOhms;

  private Resistance(double valueInOhms)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInOhms, nameof(valueInOhms));
    Guard.ThrowIf.Argument.Negative(valueInOhms, nameof(valueInOhms));

    _valueInOhms = valueInOhms;
  }

  [PublicAPI]
  public static Resistance FromOhms(double valueInOhms)
    => new(valueInOhms);
  
  public static Resistance operator * (Resistance first, Resistance second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // The product is returned as a resistance, e.g. 2 Ω times 3 Ω gives 6.
    return FromOhms(first.ValueInSI * second.ValueInSI);
  }

  public static Resistance operator * (Resistance first, double coefficient)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // A negative coefficient gives a negative value, which the constructor rejects.
    return FromOhms(first.ValueInSI * coefficient);
  }

  public static Resistance operator + (Resistance first, Resistance second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromOhms(first.ValueInSI + second.ValueInSI);
  }
  
  public static Resistance operator / (Resistance first, Resistance second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // The ratio is also returned as a resistance, so 0 over 0 yields NaN and throws.
    return FromOhms(first.ValueInSI / second.ValueInSI);
  }
  
  public static Resistance operator / (Resistance first, double coefficient)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // For example, 10 Ω over 4 gives 2.5 Ω, while 10 Ω over 0 gives infinity, which the
    // constructor rejects.
    return FromOhms(first.ValueInSI / coefficient);
  }
  
  protected internal override double ValueInSI => _valueInOhms;

  public bool Equals(Resistance other, Resistance epsilon)
  {
    Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
    Guard.ThrowIf.Argument.IsNull(other, nameof(other));

    // For example, 100 Ω and 100.3 Ω with epsilon 0.5 Ω compare equal.
    return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
  }
  
  public Ohm GetValueInOhms() => new (_valueInOhms);
}
