/*
 * Holds a finite, non-negative active power in watts, created from watts, kilowatts or as zero,
 * with every operator result passing through the same constructor checks. Multiplying by a factor,
 * efficiency, count or number scales the power; dividing by an efficiency, a voltage or an area
 * gives input power, current or power per square metre, and dividing two powers gives an
 * efficiency. GetReactivePower combines these steps to derive reactive power from active power and
 * cosine phi.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class Power : ValueInInternationalSystemOfUnits
{
  private const int WattsInKiloWatt = 1000;
  
  private readonly double _valueInWatts;

  private Power(double valueInWatts)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInWatts, nameof(valueInWatts));
    Guard.ThrowIf.Argument.Negative(valueInWatts, nameof(valueInWatts));

    _valueInWatts = valueInWatts;
  }

  public static Power FromWatts(double valueInWatts) => new(valueInWatts);

  public static Power FromKiloWatts(double valueInKiloWatts) 
    => new(valueInKiloWatts * WattsInKiloWatt);

  public static Power ZeroPower() => new(0);
  
  protected internal override double ValueInSI => _valueInWatts;

  public static Power operator *(Power first, ReactivePowerFactor second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromWatts(first.ValueInSI * second.ValueInSI);
  }

  public static Power operator *(Power first, Efficiency second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromWatts(first.ValueInSI * second.ValueInSI);
  }
  
  public static Power operator *(Power first, Count second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromWatts(first.ValueInSI * second.ValueInSI);
  }
  
  public static Power operator *(Power first, Double second)
  {
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromWatts(first.ValueInSI * second);
  }
  
  public static Power operator + (Power first, Power second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return FromWatts(first.ValueInSI + second.ValueInSI);
  }

  public static Power operator - (Power first, Power second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // Because the constructor rejects negative power, subtracting a larger value throws, e.g. 50 W
    // minus 80 W.
    return FromWatts(first.ValueInSI - second.ValueInSI);
  }

  public static Power operator / (Power first, Efficiency second)
  {    
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // Recovers an input from an output and its efficiency, e.g. 90 W over 0.9 gives 100 W.
    return FromWatts(first.ValueInSI / second.ValueInSI);
  }

  public static Efficiency operator / (Power first, Power second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // The ratio must satisfy Efficiency.FromParts, e.g. 45 W over 60 W gives 0.75.
    return Efficiency.FromParts(first.ValueInSI / second.ValueInSI);
  }

  public static Current operator /(Power power, Voltage voltage)
  {
    Guard.ThrowIf.Argument.IsNull(voltage, nameof(voltage));
    Guard.ThrowIf.Argument.IsNull(power, nameof(power));

    // Current as power over voltage, e.g. 2300 W over 230 V gives 10 A.
    return Current.FromAmperes(power.ValueInSI / voltage.ValueInSI);
  }

  public static SpecificPower operator /(Power power, Square square)
  {
    Guard.ThrowIf.Argument.IsNull(square, nameof(square));
    Guard.ThrowIf.Argument.IsNull(power, nameof(power));

    // Areas within this threshold of zero count as zero, which keeps the division from producing a
    // huge or infinite density.
    const double zeroThreshold = 0.00001;
    
    if (square.ValueInSI.IsZero(zeroThreshold))
      throw new ArgumentException("Square value must be positive");
    
    return SpecificPower.FromWattsPerSquareMeter(power.ValueInSI / square!.ValueInSI);
  }

  public bool Equals(Power other, Power epsilon)
  {
    Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
    Guard.ThrowIf.Argument.IsNull(other, nameof(other));

    // Absolute tolerance in watts, e.g. 100 W and 100.4 W with epsilon 0.5 W compare equal.
    return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
  }

  public Watt GetValueInWatts() => new Watt(_valueInWatts);

  /// <summary>
  /// Divides by 1000, so 2500 W reads as 2.5 kW.
  /// </summary>
  public KiloWatt GetValueInKiloWatts() => new KiloWatt(_valueInWatts / WattsInKiloWatt);

  /// <summary>
  ///  Get reactive power
  /// </summary>
  /// <param name="activePower"> Active power value</param>
  /// <param name="cosinePhi"> Cosine phi value</param>
  public static Power GetReactivePower(Power activePower, Efficiency cosinePhi)
  {
    Guard.ThrowIf.Argument.IsNull(activePower, nameof(activePower));
    Guard.ThrowIf.Argument.IsNull(cosinePhi, nameof(cosinePhi));

    // Returns early instead of dividing by a zero factor.
    if (cosinePhi.IsZero())
      return ZeroPower();

    // Apparent power is active power over cosine phi; both it and the active power are squared in
    // watts.
    var total = Math.Pow((activePower / cosinePhi)!.GetValueInWatts().Value, 2);
    var part = Math.Pow(activePower.GetValueInWatts().Value, 2);

    // Reactive power is the square root of apparent squared minus active squared, e.g. 100 W with
    // 0.8 gives 125 W apparent, then sqrt(15625 − 10000) = 75 W.
    return FromWatts(Math.Sqrt(total - part));
  }
}
