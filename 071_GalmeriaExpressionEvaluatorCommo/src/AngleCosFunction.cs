/*
 * Registers a custom function named AngleCos that takes an Angle value object and returns its
 * cosine as a plain double through Angle.Cos, ignoring the evaluation context.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая вычисляет косинус угла.
/// </summary>
[CustomFunction]
public sealed class AngleCosFunction
    : ICustomFunction<Angle, double>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "AngleCos";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AngleCosFunctionDescription;
    }

    /// <inheritdoc/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
    {
        // The result is a unitless double, so it can feed functions that expect numbers rather
        // than angles.
        return Angle.Cos(angle);
    }
}
