using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for takes a decimal logarithm
/// </summary>
[CustomFunction]
public sealed class LogFunction : ICustomFunction<double, double>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Log";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.LogFunctionDescription;

    /// <summary>
    /// Takes a decimal logarithm
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Target value</param>
    /// <returns>Decimal logarithm</returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // This is Math.Log10: zero gives negative infinity, a negative value gives NaN, and
        // nothing throws.
        return Math.Log10(value);
    }
}
