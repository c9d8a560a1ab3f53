/*
 * Holds a finite, non-negative power per area in watts per square metre and converts from and to
 * watts per square foot with one factor. Power divided by an area also produces values through
 * FromWattsPerSquareMeter.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class SpecificPower : ValueInInternationalSystemOfUnits
{
  /// <summary>
  /// Square feet in one square metre.
  /// </summary>
  private const double SquareFeetInSquareMeters = 10.7639;
  private readonly double _valueInWattsPerSquareMeter;

  private SpecificPower(double valueInWattsPerSquareMeter)
  {
    Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInWattsPerSquareMeter, nameof(valueInWattsPerSquareMeter));
    Guard.ThrowIf.Argument.Negative(valueInWattsPerSquareMeter, nameof(valueInWattsPerSquareMeter));

    _valueInWattsPerSquareMeter = valueInWattsPerSquareMeter;
  }
  
  public static SpecificPower FromWattsPerSquareMeter(double valueInWattsPerSquareMeter) => new(valueInWattsPerSquareMeter);
  
  /// <summary>
  /// Multiplying here and dividing on output make the two conversions inverses.
  /// </summary>
  public static SpecificPower FromWattsPerSquareFeet(double valueInWattsPerSquareFeet) => new(valueInWattsPerSquareFeet * SquareFeetInSquareMeters);

  protected internal override double ValueInSI => _valueInWattsPerSquareMeter;

  public Units.WattPerSquareMeter GetValueInWattsPerSquareMeter() => new (_valueInWattsPerSquareMeter);
  
  /// <summary>
  /// Divides by the factor, so 107.639 W/m² reads back as 10 W/ft².
  /// </summary>
  public Units.WattPerSquareFeet GetValueInWattsPerSquareFeet() => new (_valueInWattsPerSquareMeter / SquareFeetInSquareMeters);
}
