using static Guard.ThrowIf;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая строку с заглавной первой буквой.
/// </summary>
[CustomFunction]
public sealed class StringFirstLetterToUpperFunction : ICustomFunction<string, string>
{
    /// <inheritdoc />
    public string Name => "FirstLetterToUpper";

    /// <inheritdoc />
    public string Description => Strings.StringFirstLetterToUpperDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">Исходная строка.</param>
    /// <exception cref="ArgumentNullException">value.</exception>
    /// <returns>
    /// Строка с заглавной первой буквой.
    /// </returns>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
    {
        // Null is rejected, while an empty string is returned as is because there is no first
        // character to change.
        Argument.IsNull(value);

        if (value.Length == 0)
        {
            return value;
        }

        // Only the first character is upper-cased using the current culture; the rest is copied
        // unchanged, so "aBC" becomes "ABC" and "abc" becomes "Abc".
        return string.Concat(value[0].ToString().ToUpper(), value.AsSpan(1));
    }
}
