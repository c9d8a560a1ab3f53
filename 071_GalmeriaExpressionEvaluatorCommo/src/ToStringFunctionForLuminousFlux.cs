/*
 * Renders luminous flux in lumens for ToString. Only the dimension "l" is accepted, in either
 * case. Any other text raises ArgumentException naming the LuminousFlux type and the given text.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Lighting;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForLuminousFlux : ICustomFunction<LuminousFlux, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("l");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, LuminousFlux value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // The format rounds to three decimals and adds no group separator, so 1234.56789 prints
        // "1234.568".
        return string.Equals(dimension, "l", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Lumen.ValueInLumen(value.Lumen).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(LuminousFlux)} - {dimension}");
    }
}
