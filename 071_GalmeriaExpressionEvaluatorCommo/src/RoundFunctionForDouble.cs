using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, округляющая double до int.
/// </summary>
[CustomFunction]
public sealed class RoundFunctionForDouble : ICustomFunction<double, int>
{
    /// <inheritdoc />
    public string Name => "Round";

    /// <inheritdoc />
    public string Description => Strings.RoundDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">DOUBLE.</param>
    /// <returns>
    /// Int.
    /// </returns>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        (int)Math.Round(value, MidpointRounding.AwayFromZero);
}
