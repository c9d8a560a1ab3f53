/*
 * Registers a two-argument custom function named CrossProduct that returns the vector product of
 * two Vector3 values through Vector3.CrossProduct, ignoring the evaluation context.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает значение векторного произведения.
/// </summary>
[CustomFunction]
public sealed class CrossProductFunction
    : ICustomFunction<Vector3, Vector3, Vector3>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "CrossProduct";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.CrossProductDescription;
    }

    /// <inheritdoc/>
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 first, Vector3 second)
    {
        // Argument order matters because swapping first and second negates the result: X × Y gives
        // Z, while Y × X gives -Z.
        return first.CrossProduct(second);
    }
}
