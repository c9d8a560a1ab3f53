/*
 * Formats unit-bearing value objects as text. Scalars are first turned into a double in the
 * requested unit, mostly through ValueObjectsToDoubleHelper, and then printed with the pattern
 * 0.###. Positions and transformation matrices reuse the scalar formatters for each component, and
 * colors and matrices are laid out by localized resource templates. An unknown unit name raises
 * ArgumentException naming the type and the unit.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.ValueObjects.HVAC;
using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class ToStringHelper
    {
        /// <summary>
        /// Keys match exactly and case-sensitively, unlike the meter and angle units, so ("m3",
        /// "h") works but ("M3", "H") throws.
        /// </summary>
        private static readonly IReadOnlyDictionary<(string volumeDimension, string timeDimension), Func<CubicMeterPerSecond, double>> VolumetricFlowFuncs =
            new Dictionary<(string volumeDimension, string timeDimension), Func<CubicMeterPerSecond, double>>
                {
                    { ("m3", "s"), ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond },
                    { ("m3", "h"), ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerHour },
                    { ("mm3", "h"), ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMillimeterPerHour },
                    { ("mm3", "s"), ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMillimeterPerSecond },
                };

        public static string GetStringFromMeter(Meter meter, string dimension)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            if (ValueObjectsToDoubleHelper.TryEvaluate(meter, dimension, out double value))
            {
                // The format keeps at most three decimals with no trailing zeros, and the third
                // section handles zero. So 1.23456 prints as 1.235 and 2.5 as 2.5, while -0.0001
                // rounds to zero and prints as 0, not -0. The decimal separator follows the
                // current culture.
                return value.ToString("0.###;-0.###;0");
            }
            
            throw new ArgumentException($"Incorrect dimension for {typeof(Meter)} - {dimension}");
        }

        public static string GetStringFromAngle(Angle angle, string dimension)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out double value))
            {
                return value.ToString("0.###;-0.###;0");
            }
            
            throw new ArgumentException($"Incorrect dimension for {typeof(Angle)} - {dimension}");
        }

        public static string GetStringFromColor(Color value)
        {
            Guard.ThrowIf.Argument.IsNull(value);

            // Arguments follow the resource template's order: alpha, blue, the by-layer flag as
            // Yes or No text, green, red.
            return ExpressionEvaluator.CommonFunctions.Resources.Strings.ColorDescription(value.Alpha, value.Blue,
                BoolToStringConverter.Convert(value.IsByLayer), value.Green, value.Red);
        }

        public static string GetStringFromPressure(Pressure value, string dimension)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            // Only pascals are accepted, in any letter case; any other unit throws.
            if (string.Equals(dimension, "pa", StringComparison.OrdinalIgnoreCase))
            {
                return ValueObjectsAccess.Pascal.ValueInPascal(value.Pascal).ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(Pressure)} - {dimension}");
        }

        public static string GetStringFromSpeed(Speed value, string lengthDimension, string timeDimension)
        {
            Guard.ThrowIf.Argument.IsNull(timeDimension);
            Guard.ThrowIf.Argument.IsNull(lengthDimension);

            if (ValueObjectsToDoubleHelper.TryEvaluate(value.MeterPerSecond, lengthDimension, timeDimension, out double result))
            {
                return result.ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(Speed)} - {lengthDimension}, {timeDimension}");
        }

        public static string GetStringFromPosition3D(Position3D value, string dimension)
        {
            Guard.ThrowIf.Argument.IsNull(dimension);

            // Every axis uses the same unit, so an unknown unit throws on the X component before
            // any text is returned.
            return $"X: {GetStringFromMeter(value.X, dimension)}, Y: {GetStringFromMeter(value.Y, dimension)}, Z: {GetStringFromMeter(value.Z, dimension)}";
        }

        public static string GetStringFromTransformationMatrix(TransformationMatrix value, string lengthDimension, string angleDimension)
        {
            Guard.ThrowIf.Argument.IsNull(angleDimension);
            Guard.ThrowIf.Argument.IsNull(lengthDimension);
            Guard.ThrowIf.Argument.IsNull(value);

            // The rotation is split into three Euler angles. The template arguments alternate
            // translation and angle: X with alfa, Y with beta, Z with gamma.
            EulerAngles.Extract(value, out Angle alfa, out Angle beta, out Angle gamma);
            
            return ExpressionEvaluator.CommonFunctions.Resources.Strings.Transformation(GetStringFromMeter(value.Translation.X, lengthDimension), GetStringFromAngle(alfa, angleDimension),
                GetStringFromMeter(value.Translation.Y, lengthDimension), GetStringFromAngle(beta, angleDimension),
                GetStringFromMeter(value.Translation.Z, lengthDimension), GetStringFromAngle(gamma, angleDimension));
        }

        public static string GetStringFromVolumetricFlow(VolumetricFlow value, string volumeDimension, string timeDimension)
        {
            Guard.ThrowIf.Argument.IsNull(timeDimension);
            Guard.ThrowIf.Argument.IsNull(volumeDimension);

            if (VolumetricFlowFuncs.TryGetValue((volumeDimension, timeDimension), 
                    out Func<CubicMeterPerSecond, double>? func))
            {
                // The matched function gives the flow in the requested unit, and that number is
                // then formatted like the other scalars.
                return func(value.CubicMeterPerSecond).ToString("0.###;-0.###;0");
            }

            throw new ArgumentException($"Incorrect dimension for {typeof(CubicMeterPerSecond)} - {volumeDimension}, {timeDimension}");
        }
    }
}
