/*
 * Formats a speed and colour pair as two separately braced parts joined by " : ". The speed is
 * converted with the given length and time units, and the colour is rendered by ToStringHelper.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForSpeedColorPair : ICustomFunction<SpeedColorPair, string, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithTwoParametersDescription("mm, m, km", "s, h");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, SpeedColorPair value, string lengthDimension, string timeDimension)
    {
        // All three arguments are checked before any formatting starts, so a null fails before
        // ToStringHelper is called.
        Guard.ThrowIf.Argument.IsNull(timeDimension);
        Guard.ThrowIf.Argument.IsNull(lengthDimension);
        Guard.ThrowIf.Argument.IsNull(value);
        var speedString = ToStringHelper.GetStringFromSpeed(value.Speed, lengthDimension, timeDimension);
        var colorString = ToStringHelper.GetStringFromColor(value.Color);
        // Doubled braces in the interpolated string produce literal braces. Speed text "5" and
        // colour text "red" give "{5} : {red}". Each part has its own braces, unlike the pressure
        // pairs.
        return $"{{{speedString}}} : {{{colorString}}}";
    }
}
