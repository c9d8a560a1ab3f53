using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая константу Pi.
/// </summary>
[CustomFunction]
public sealed class PiFunction : ICustomFunction<double>
{
    /// <inheritdoc />
    public string Name => "Pi";

    /// <inheritdoc />
    public string Description => Strings.PiFunctionDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <returns>
    /// Константу Pi.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext) =>
        Math.PI;
}
