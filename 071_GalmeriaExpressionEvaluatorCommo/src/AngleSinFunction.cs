/*
 * Registers a custom function named AngleSin that takes an Angle value object and returns its sine
 * as a plain double through Angle.Sin, ignoring the evaluation context.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая вычисляет синус угла.
/// </summary>
[CustomFunction]
public sealed class AngleSinFunction
    : ICustomFunction<Angle, double>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "AngleSin";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AngleSinFunctionDescription;
    }

    /// <inheritdoc/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle value)
    {
        // The result is a unitless double, so it can feed functions that expect numbers rather
        // than angles.
        return Angle.Sin(value);
    }
}
