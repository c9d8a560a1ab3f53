/*
 * Formats a volumetric flow and pressure pair for ToString. Flow is converted with a volume unit
 * and a time unit, and pressure with its own unit, both through ToStringHelper. All four arguments
 * are rejected when null before any conversion.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForVolumetricFlowPressurePair : ICustomFunction<VolumetricFlowPressurePair, string, string, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithThreeParametersDescription("mm3, m3", "s, h", "pa");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, VolumetricFlowPressurePair value, string volumeDimension, string timeDimension,
        string pressureDimension)
    {
        Guard.ThrowIf.Argument.IsNull(timeDimension);
        Guard.ThrowIf.Argument.IsNull(volumeDimension);
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(pressureDimension);

        // Volume and time units are checked by the helper, so the Description list "mm3, m3" and
        // "s, h" must stay in step with what it accepts.
        var volumetricFlowString = ToStringHelper.GetStringFromVolumetricFlow(value.VolumetricFlow, volumeDimension, timeDimension);
        var pressureString = ToStringHelper.GetStringFromPressure(value.Pressure, pressureDimension);

        // A single pair of braces encloses both parts, so flow "0.5" and pressure "120" give "{0.5
        // : 120}".
        return $"{{{volumetricFlowString} : {pressureString}}}";
    }
}
