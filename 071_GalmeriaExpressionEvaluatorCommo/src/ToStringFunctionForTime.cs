/*
 * Renders a time value in seconds for ToString. The only accepted dimension is "s", compared
 * ordinally ignoring case. Any other text raises ArgumentException naming the Time type and the
 * given text.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForTime : ICustomFunction<Time, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("s");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Time value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // Example: 90.25 seconds prints "90.25". There is no conversion to minutes or hours.
        return string.Equals(dimension, "s", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Second.ValueInSecond(value.Second).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Time)} - {dimension}");
    }
}
