using System;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает ближайшее целое число, которое больше или равно указанному числу с плавающей запятой. 
/// </summary>
[CustomFunction]
public sealed class CeilFunction
    : ICustomFunction<double, int>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Ceil";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.CeilDescription;
    }

    /// <inheritdoc/>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // Rounds toward positive infinity before the cast, so 2.1 gives 3 and -2.1 gives -2.
        // Values outside the int range do not fit in the cast result.
        return (int)Math.Ceiling(value);
    }
}
