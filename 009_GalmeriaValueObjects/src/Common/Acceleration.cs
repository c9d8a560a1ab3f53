/*
 * Wraps an acceleration in metres per second squared as an immutable value, built only through
 * FromMetersPerSquareSecond, which rejects infinity and NaN but accepts negative values. The
 * operators and Difference return new instances through that same factory, so every result is
 * checked again, and Equals compares two values within a tolerance.
 */
using System;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common;

[PublicAPI]
public sealed class Acceleration : ValueInInternationalSystemOfUnits
{
  private readonly double _valueInMs2;

  private Acceleration(double valueMetersPerSquareSecond)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueMetersPerSquareSecond, nameof(valueMetersPerSquareSecond));
    
    _valueInMs2 = valueMetersPerSquareSecond;
  }

  public static Acceleration FromMetersPerSquareSecond(double valueMetersPerSquareSecond) 
    => new(valueMetersPerSquareSecond);
  
  protected internal override double ValueInSI => _valueInMs2;
  
  /// <summary>
  /// Created once when the type is first used; 9.81 is the rounded standard acceleration of
  /// gravity.
  /// </summary>
  public static Acceleration AccelerationOfGravity {get;} = FromMetersPerSquareSecond(9.81);

  [Pure]
  public Acceleration Difference(Acceleration other)
  {
    Guard.ThrowIf.Argument.IsNull(other, nameof(other));
    return FromMetersPerSquareSecond(Math.Abs(ValueInSI - other.ValueInSI));
  }
  
  public static Acceleration operator + (Acceleration first, Acceleration second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromMetersPerSquareSecond(first._valueInMs2 + second._valueInMs2);
  }

  public static Acceleration operator - (Acceleration first, Acceleration second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromMetersPerSquareSecond(first._valueInMs2 - second._valueInMs2);
  }

  public bool Equals(Acceleration acceleration, Acceleration epsilon)
  {
    Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
    Guard.ThrowIf.Argument.IsNull(acceleration, nameof(acceleration));

    // Relies on the comparison operator for these values; e.g. 9.80 against 9.81 with epsilon 0.02
    // gives a difference of 0.01 and returns true.
    return Difference(acceleration) <= epsilon;
  }

  public MetersPerSquareSecond GetValueInMs()
    => new(_valueInMs2);
}
