using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает арксинус переданного ей значения.
/// </summary>
[CustomFunction]
public sealed class AsinFunction
    : ICustomFunction<double, Angle>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Asin";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AsinFunctionDescription;
    }

    /// <inheritdoc/>
    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // Input outside the range from -1 to 1 has no real arcsine; the outcome for such values
        // depends on how Angle.Asin handles them.
        return Angle.Asin(value);
    }
}
