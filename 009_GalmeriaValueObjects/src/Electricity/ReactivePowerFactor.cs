/*
 * Stores a factor as a fraction, created from parts or from percents divided by 100, and reads it
 * back either way; the constructor keeps the value as given.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class ReactivePowerFactor : ValueInInternationalSystemOfUnits
{
  private readonly double _valueInParts;

  private ReactivePowerFactor(double valueInParts)
  {
    _valueInParts = valueInParts;
  }

  public static ReactivePowerFactor FromParts(double valueInParts) => new(valueInParts);
  /// <summary>
  /// For example, 60 percent becomes 0.6 parts.
  /// </summary>
  public static ReactivePowerFactor FromPercents(double valueInPercents) => new(valueInPercents / 100);
  
  protected internal override double ValueInSI => _valueInParts;

  public Units.Part GetValueInParts() => new (_valueInParts);

  public Units.Percent GetValueInPercents() => new (_valueInParts * 100);
  
}
