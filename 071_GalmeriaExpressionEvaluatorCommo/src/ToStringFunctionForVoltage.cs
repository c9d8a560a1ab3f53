/*
 * Renders voltage in volts for ToString. The only accepted dimension is "v", compared ordinally
 * without case. Any other text raises ArgumentException naming the Voltage type and the dimension.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForVoltage : ICustomFunction<Voltage, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("v");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Voltage value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // The format section for zero applies after rounding, so -0.0002 volts prints "0" rather
        // than "-0".
        return string.Equals(dimension, "v", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Volt.ValueInVolt(value.Volt).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Voltage)} - {dimension}");
    }
}
