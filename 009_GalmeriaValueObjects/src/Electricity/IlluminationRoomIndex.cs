/*
 * Holds a dimensionless room index that must be above 0 and at most 5, checked in the public
 * constructor, so Parse and subtraction results pass the same check. Division returns a plain
 * ratio with no range check.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity;

[PublicAPI]
public sealed class IlluminationRoomIndex : ValueInInternationalSystemOfUnits
{
  public IlluminationRoomIndex(double value)
  {
    Validate(value);

    Value = value;
  }

  [PublicAPI]
  public double Value { get; }
  
  protected internal override double ValueInSI => Value;

  public static IlluminationRoomIndex Parse(string strValue)
  {
    Guard.ThrowIf.Argument.IsNull(strValue, nameof(strValue));

    return new IlluminationRoomIndex(DoubleParser.Parse(strValue));
  }

  private static void Validate(double value)
  {
    // Zero, negatives and values above 5 fall through to the throw, as does NaN, since it fails
    // both comparisons.
    if (value is > 0 and <= 5)
      return;

    throw new ArgumentException("Invalid room index value");
  }

  public static IlluminationRoomIndex operator - (IlluminationRoomIndex first, IlluminationRoomIndex second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    // The difference must itself be in range, e.g. 3 minus 1.5 gives 1.5, but 2 minus 3 throws.
    return new IlluminationRoomIndex(first.Value - second.Value);
  }

  public static double operator / (IlluminationRoomIndex first, IlluminationRoomIndex second)
  {
    Guard.ThrowIf.Argument.IsNull(second, nameof(second));
    Guard.ThrowIf.Argument.IsNull(first, nameof(first));

    return first.Value / second.Value;
  }
}
