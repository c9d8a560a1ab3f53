/*
 * Renders a weight in grams or kilograms by handing its Kilogram value to
 * ValueObjectsToDoubleHelper. This is the same path the plain Kilogram formatter uses, so both
 * accept the same dimensions.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForWeight : ICustomFunction<Weight, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("g, kg");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Weight value, string dimension)
    {
        // The value itself is checked here, unlike in the Kilogram formatter, because its Kilogram
        // property is read below.
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(dimension);

        // If TryEvaluate rejects the dimension, the method throws ArgumentException. Otherwise the
        // number is printed with up to three decimals.
        return ValueObjectsToDoubleHelper.TryEvaluate(value.Kilogram, dimension, out var result)
            ? result.ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Weight)} - {dimension}");
    }
}
