using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая квадратный корень.
/// </summary>
[CustomFunction]
public sealed class SqrtFunction : ICustomFunction<double, double>
{
    /// <inheritdoc />
    public string Name => "Sqrt";

    /// <inheritdoc />
    public string Description => Strings.SqrtFunctionDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">
    /// Значение, представленное в виде целого числа или числа с плавающей точкой.
    /// </param>
    /// <returns>
    /// Квадратный корень.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        Math.Sqrt(value);
}
