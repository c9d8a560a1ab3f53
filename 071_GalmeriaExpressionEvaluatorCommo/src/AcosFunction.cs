using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает арккосинус переданного ей значения.
/// </summary>
[CustomFunction]
public sealed class AcosFunction
    : ICustomFunction<double, Angle>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Acos";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AcosFunctionDescription;
    }

    /// <inheritdoc/>
    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // Input outside the range from -1 to 1 has no real arccosine; the outcome for such values
        // depends on how Angle.Acos handles them.
        return Angle.Acos(value);
    }
}
