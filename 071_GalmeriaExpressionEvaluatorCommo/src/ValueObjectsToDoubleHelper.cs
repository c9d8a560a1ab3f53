/*
 * Converts unit value objects to a plain double in a unit named by strings, using the Try pattern:
 * true with the value, or false with NaN for an unknown unit. Compound units such as speed and
 * linear weight are looked up in dictionaries keyed by a pair of unit names, which match exactly
 * and case-sensitively. Length, angle and mass compare names ordinally and ignore case. Null unit
 * names throw instead of returning false.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class ValueObjectsToDoubleHelper
    {
        /// <summary>
        /// The key order is (length, time): ("km", "h") selects kilometers per hour, while ("h",
        /// "km") is not found.
        /// </summary>
        private static readonly IReadOnlyDictionary<(string lengthDimension, string timeDimension), Func<MeterPerSecond, double>> SpeedFuncs =
            new Dictionary<(string lengthDimension, string timeDimension), Func<MeterPerSecond, double>>
                {
                    { ("m", "s"), ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond },
                    { ("km", "h"), ValueObjectsAccess.MeterPerSecond.ValueInKilometerPerHour },
                    { ("km", "s"), ValueObjectsAccess.MeterPerSecond.ValueInKilometerPerSecond },
                    { ("m", "h"), ValueObjectsAccess.MeterPerSecond.ValueInMeterPerHour },
                    { ("mm", "s"), ValueObjectsAccess.MeterPerSecond.ValueInMillimeterPerSecond },
                    { ("mm", "h"), ValueObjectsAccess.MeterPerSecond.ValueInMillimeterPerHour },
                };

        /// <summary>
        /// The key order is (weight, length), as in ("kg", "m"); the lookup below builds its pair
        /// in the same order.
        /// </summary>
        private static readonly IReadOnlyDictionary<(string weightDimension, string lengthDimension), Func<KilogramPerMeter?, double>> LinearWeightFuncs =
            new Dictionary<(string weightDimension, string lengthDimension), Func<KilogramPerMeter?, double>>
                {
                    { ("kg", "m"), ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter },
                    { ("kg", "mm"), ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMillimeter },
                    { ("g", "m"), ValueObjectsAccess.KilogramPerMeter.ValueInGramPerMeter },
                    { ("g", "mm"), ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter },
                }; 

        internal static bool TryEvaluate(MeterPerSecond meterPerSecond, string lengthDimension, string timeDimension, out double result)
        {
            Guard.ThrowIf.Argument.IsNull(timeDimension);
            Guard.ThrowIf.Argument.IsNull(lengthDimension);

            // A pair with no entry, such as ("m", "min"), falls through to false.
            if (SpeedFuncs.TryGetValue((lengthDimension, timeDimension), out Func<MeterPerSecond, double>? func))
            {
                result = func(meterPerSecond);
                return true;
            }
            
            // On failure the result is NaN, which spreads through any arithmetic, so callers must
            // check the returned flag before using it.
            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(KilogramPerMeter kgPerMeter, string weightDimension, string lengthDimension, out double result)
        {
            Guard.ThrowIf.Argument.IsNull(lengthDimension);
            Guard.ThrowIf.Argument.IsNull(weightDimension);

            if (LinearWeightFuncs.TryGetValue((weightDimension, lengthDimension), out Func<KilogramPerMeter?, double>? func))
            {
                result = func(kgPerMeter);
                return true;
            }
            
            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(Meter meter, string dimension, out double result)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            // Case is ignored, so "MM" and "mm" both select millimeters; only "mm" and "m" are
            // recognized.
            if (string.Equals(dimension, "mm", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Meter.ValueInMillimeter(meter);
                return true;
            }

            if (string.Equals(dimension, "m", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Meter.ValueInMeter(meter);
                return true;
            }
            
            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(Angle angle, string dimension, out double result)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            // Only "rad" and "deg" are recognized, in any case, and both read the angle through
            // its Radian value.
            if (string.Equals(dimension, "rad", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Radian.ValueInRadian(angle.Radian);
                return true;
            }

            if (string.Equals(dimension, "deg", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Radian.ValueInDegree(angle.Radian);
                return true;
            }
            
            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(Kilogram kilogram, string dimension, out double result)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            // Only "kg" and "g" are recognized, in any case; any other name returns false with
            // NaN.
            if (string.Equals(dimension, "kg", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Kilogram.ValueInKilogram(kilogram);
                return true;
            }

            if (string.Equals(dimension, "g", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Kilogram.ValueInGram(kilogram);
                return true;
            }
            
            result = double.NaN;
            return false;
        }
    }
}
