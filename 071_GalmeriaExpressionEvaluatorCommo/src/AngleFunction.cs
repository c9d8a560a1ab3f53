/*
 * Registers a two-argument custom function named Angle that returns the angle between two Vector3
 * values, computed by calling AngleTo on the first with the second, and ignores the evaluation
 * context.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая вычисляет угол между векторами.
/// </summary>
[CustomFunction]
public sealed class AngleFunction
    : ICustomFunction<Vector3, Vector3, Angle>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Angle";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AngleDescription;
    }

    /// <inheritdoc/>
    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 first, Vector3 second)
    {
        return first.AngleTo(second);
    }
}
