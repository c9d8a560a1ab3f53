/*
 * Renders an electric current in amperes for ToString. The only accepted dimension is "a",
 * compared ordinally without regard to case. Other text raises ArgumentException naming the
 * Current type and the given dimension.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForCurrent : ICustomFunction<Current, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("a");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Current value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // ValueObjectsAccess turns the value into a double. A tiny negative such as -0.0001 rounds
        // to zero and then uses the third format section, so it prints "0", not "-0".
        return string.Equals(dimension, "a", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Ampere.ValueInAmpere(value.Ampere).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Current)} - {dimension}");
    }
}
