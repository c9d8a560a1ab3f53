/*
 * Formats a speed and pressure pair for ToString. Speed is converted with the length and time
 * units, and pressure with its own unit, both through ToStringHelper. Every argument is checked
 * for null before either conversion runs.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForSpeedPressurePair : ICustomFunction<SpeedPressurePair, string, string, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithThreeParametersDescription("mm, m, km", "s, h", "pa");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, SpeedPressurePair value, string lengthDimension, string timeDimension,
        string pressureDimension)
    {
        Guard.ThrowIf.Argument.IsNull(timeDimension);
        Guard.ThrowIf.Argument.IsNull(lengthDimension);
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(pressureDimension);

        // Unit validation happens inside the helper calls, so a bad length, time or pressure unit
        // is reported from there, not from this method.
        var speedString = ToStringHelper.GetStringFromSpeed(value.Speed, lengthDimension, timeDimension);
        var pressureString = ToStringHelper.GetStringFromPressure(value.Pressure, pressureDimension);

        // One pair of braces wraps the whole result, so speed "2" and pressure "100" give "{2 :
        // 100}".
        return $"{{{speedString} : {pressureString}}}";
    }
}
