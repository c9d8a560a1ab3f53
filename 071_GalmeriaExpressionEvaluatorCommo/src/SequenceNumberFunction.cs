using static Guard.ThrowIf;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возаращающая порядковый номер (UINT).
/// </summary>
[CustomFunction]
public sealed class SequenceNumberFunction : ICustomFunction<uint>
{
    /// <inheritdoc />
    public string Name => "SequenceNumber";

    /// <inheritdoc />
    public string Description => Strings.SequenceNumberFunction;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <returns>UINT.</returns>
    public uint Evaluate(ExpressionEvaluationContext evaluationContext)
    {
        // A null context throws; a context without a generated id yields 0 instead of failing.
        Argument.IsNull(evaluationContext);
        return evaluationContext.GeneratedId ?? default;
    }
}
