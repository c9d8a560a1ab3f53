/*
 * Renders a mass in grams or kilograms, as the dimension argument chooses.
 * ValueObjectsToDoubleHelper handles both the unit lookup and the conversion.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForKilogram : ICustomFunction<Kilogram, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("g, kg");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Kilogram value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // When TryEvaluate returns false for an unknown dimension, the method throws
        // ArgumentException. On success the number is printed with at most three decimals.
        return ValueObjectsToDoubleHelper.TryEvaluate(value, dimension, out var result)
            ? result.ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Kilogram)} - {dimension}");
    }
}
