using static Guard.ThrowIf;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая строку в верхнем регистре.
/// </summary>
[CustomFunction]
public sealed class StringToUpperFunction : ICustomFunction<string, string>
{
    /// <inheritdoc />
    public string Name => "ToUpper";

    /// <inheritdoc />
    public string Description => Strings.StringToUpperDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">Исходная строка.</param>
    /// <exception cref="ArgumentNullException">value.</exception>
    /// <returns>
    /// Строка в верхнем регистре.
    /// </returns>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
    {
        Argument.IsNull(value);
        // Uses the current culture's casing rules, so the result can differ between machines with
        // different culture settings.
        return value.ToUpper();
    }
}
