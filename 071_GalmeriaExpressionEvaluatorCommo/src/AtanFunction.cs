using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает арктангенс переданного ей значения.
/// </summary>
[CustomFunction]
public sealed class AtanFunction
    : ICustomFunction<double, Angle>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Atan";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AtanFunctionDescription;
    }

    /// <inheritdoc/>
    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // Any real input has an arctangent, so no range check is made here; the result comes back
        // as an Angle.
        return Angle.Atan(value);
    }
}
