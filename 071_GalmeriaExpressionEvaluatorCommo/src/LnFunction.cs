/*
 * Provides the expression function "Ln", the natural logarithm through Math.Log. Zero yields
 * negative infinity, and negative inputs yield NaN.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
/// <summary> Represents the mathematical natural logarithm function. </summary>
public sealed class LnFunction : ICustomFunction<double, double>
{
    public string Name => "Ln";

    public string Description => Strings.LnFunctionDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Log(value);
}
