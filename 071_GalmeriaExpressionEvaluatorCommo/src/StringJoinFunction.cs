using static Guard.ThrowIf;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, объединяющая строки.
/// </summary>
[CustomFunction]
public sealed class StringJoinFunction : ICustomFunction<string, string, string>
{
    /// <inheritdoc />
    public string Name => "StringJoin";

    /// <inheritdoc />
    public string Description => Strings.StringJoinDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="firstString">Первая строка.</param>
    /// <param name="secondString">Вторая строка.</param>
    /// <exception cref="ArgumentNullException">firstString.</exception>
    /// <exception cref="ArgumentNullException">secondString.</exception>
    /// <returns>
    /// Итоговая строка.
    /// </returns>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, string firstString, string secondString)
    {
        Argument.IsNull(firstString);
        Argument.IsNull(secondString);

        // A blank or whitespace-only first string is dropped entirely, so no leading space
        // appears; the second string is returned even if it is empty.
        if (string.IsNullOrWhiteSpace(firstString))
        {
            return secondString;
        }

        // Joined with a single space between them, for example "a" and "b" give "a b". A blank
        // second string still leaves a trailing space.
        return firstString + " " + secondString;
    }
}
