using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for takes a natural logarithm
/// </summary>
[CustomFunction]
public sealed class LnFunction : ICustomFunction<double, double>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Ln";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.LnFunctionDescription;

    /// <summary>
    /// Takes a natural logarithm
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Target value</param>
    /// <returns>Natural logarithm</returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // This is Math.Log: zero gives negative infinity, a negative value gives NaN, and nothing
        // throws.
        return Math.Log(value);
    }
}
