/*
 * Renders power in watts for ToString. The only accepted dimension is "w", compared ordinally
 * ignoring case. Any other text throws ArgumentException naming the Power type and the dimension.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForPower : ICustomFunction<Power, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("w");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Power value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // Example: 0.12345 watts prints "0.123", and -0.5 prints "-0.5" through the negative
        // section of the format.
        return string.Equals(dimension, "w", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Watt.ValueInWatt(value.Watt).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Power)} - {dimension}");
    }
}
