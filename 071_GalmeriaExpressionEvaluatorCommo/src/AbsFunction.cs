/*
 * Exposes Math.Abs to expressions as a one-argument custom function named Abs, which maps a double
 * to its absolute value and ignores the evaluation context.
 */
using System;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает абсолютное значение.
/// </summary>
[CustomFunction]
public sealed class AbsFunction
    : ICustomFunction<double, double>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Abs";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AbsDescription;
    }

    /// <inheritdoc/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // For example, -2.5 gives 2.5, and NaN stays NaN.
        return Math.Abs(value);
    }
}
