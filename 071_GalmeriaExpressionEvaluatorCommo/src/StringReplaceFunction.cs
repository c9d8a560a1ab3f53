using static Guard.ThrowIf;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, заменяющая подстроку.
/// </summary>
[CustomFunction]
public sealed class StringReplaceFunction : ICustomFunction<string, string, string, string>
{
    /// <inheritdoc />
    public string Name => "StringReplace";

    /// <inheritdoc />
    public string Description => Strings.StringReplaceDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="originalString">Исходная строка.</param>
    /// <param name="oldValue">Заменяемая строка.</param>
    /// <param name="newValue">Новая строка.</param>
    /// <exception cref="ArgumentNullException">newValue.</exception>
    /// <exception cref="ArgumentNullException">oldValue.</exception>
    /// <exception cref="ArgumentNullException">originalString.</exception>
    /// <returns>
    /// Строка с заменным значением.
    /// </returns>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, string originalString, string oldValue, string newValue)
    {
        // All three strings must be non-null. The comparison is ordinal, so replacement is
        // case-sensitive and culture-independent; an empty oldValue is rejected by string.Replace
        // with ArgumentException.
        Argument.IsNull(newValue);
        Argument.IsNull(oldValue);
        Argument.IsNull(originalString);
        return originalString.Replace(oldValue, newValue, StringComparison.Ordinal);
    }
}
