/*
 * Wraps an Efficiency and keeps its value in parts alongside it, so the range rules come from
 * Efficiency's factories rather than from this type. Instances come from parts, percents or a
 * parsed string; subtraction builds a new coefficient from parts, and the getters delegate to the
 * wrapped Efficiency.
 */
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class ReflectionCoefficient : ValueInInternationalSystemOfUnits
{
  private readonly Efficiency _innerValue;
  private readonly double _valueInParts;

  private ReflectionCoefficient(Efficiency efficiency)
  {
    _innerValue = efficiency;
    // Cached number that backs ValueInSI and subtraction.
    _valueInParts = efficiency.GetValueInParts().Value;
  }

  [PublicAPI]
  public static ReflectionCoefficient FromParts(double valueInParts) => new(Efficiency.FromParts(valueInParts));

  public static ReflectionCoefficient FromPercents(double valueInPercents) => new(
    Efficiency.FromPercents(valueInPercents));
  
  public static ReflectionCoefficient Parse(string stringValue)
  {
    Guard.ThrowIf.Argument.IsNull(stringValue, nameof(stringValue));

    return FromParts(DoubleParser.Parse(stringValue));
  }

  protected internal override double ValueInSI => _valueInParts;

  public static ReflectionCoefficient operator - (
    ReflectionCoefficient first, ReflectionCoefficient second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // The difference goes back through Efficiency.FromParts, so its rules apply to the result,
    // e.g. 0.7 minus 0.5 gives 0.2.
    return FromParts(first._valueInParts - second._valueInParts);
  }

  public Part GetValueInParts() => _innerValue.GetValueInParts();

  public Percent GetValueInPercents() => _innerValue.GetValueInPercents();
}
