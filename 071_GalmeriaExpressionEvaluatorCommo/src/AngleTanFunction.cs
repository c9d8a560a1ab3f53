/*
 * Registers a custom function named AngleTan that takes an Angle value object and returns its
 * tangent as a plain double through Angle.Tan, ignoring the evaluation context.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая вычисляет тангенс угла.
/// </summary>
[CustomFunction]
public sealed class AngleTanFunction
    : ICustomFunction<Angle, double>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "AngleTan";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AngleTanFunctionDescription;
    }

    /// <inheritdoc/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
    {
        // The result is a unitless double, so it can feed functions that expect numbers rather
        // than angles.
        return Angle.Tan(angle);
    }
}
