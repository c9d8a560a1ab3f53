/*
 * Holds a finite, non-negative voltage in volts. Dividing two voltages gives a bare ratio, scaling
 * by a number gives a new voltage, and multiplying by a current in either order gives a Power; all
 * results except the ratio pass back through constructor checks, and Equals compares within an
 * absolute tolerance.
 */
using System;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class Voltage : ValueInInternationalSystemOfUnits
{
  private readonly double _valueInVolts;

  private Voltage(double valueInVolts)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInVolts, nameof(valueInVolts));
    Guard.ThrowIf.Argument.Negative(valueInVolts, nameof(valueInVolts));

    _valueInVolts = valueInVolts;
  }

  [PublicAPI]
  public static Voltage FromVolts(double valueInVolts)
    => new (valueInVolts);

  protected internal override double ValueInSI => _valueInVolts;

  public static double operator / (Voltage first, Voltage second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // No range check on the ratio; a zero divisor yields infinity or NaN.
    return first.ValueInSI / second.ValueInSI;
  }

  public static Voltage operator / (Voltage first, double second)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));
    
    // For example, 460 V over 2 gives 230 V; a zero divisor gives infinity, which the constructor
    // rejects.
    return FromVolts(first.ValueInSI / second);
  }

  public static Power operator * (Voltage voltage, Current current)
  {
    Guard.ThrowIf.Argument.IsNull(current, nameof(current));
    Guard.ThrowIf.Argument.IsNull(voltage, nameof(voltage));
    
    // For example, 230 V times 10 A gives 2300 W.
    return Power.FromWatts(voltage.ValueInSI * current.ValueInSI);
  }

  public static Power operator *(Current current, Voltage voltage)
  {
    Guard.ThrowIf.Argument.IsNull(voltage, nameof(voltage));
    Guard.ThrowIf.Argument.IsNull(current, nameof(current));
    
    return Power.FromWatts(voltage.ValueInSI * current.ValueInSI);
  }

  public static Voltage operator *(Voltage first, double second)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));
    
    // A negative factor makes the result negative, which the constructor rejects.
    return FromVolts(first.ValueInSI * second);
  }

  public bool Equals(Voltage other, Voltage epsilon)
  {
    Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
    Guard.ThrowIf.Argument.IsNull(other, nameof(other));

    // For example, 230 V and 229.8 V with epsilon 0.5 V compare equal.
    return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
  }

  public Volt GetValueInVolts() => new (_valueInVolts);
}
