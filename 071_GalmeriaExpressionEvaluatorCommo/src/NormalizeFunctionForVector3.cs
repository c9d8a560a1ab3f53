using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая нормализованный вектор (с единичной длиной и теми же направлениями) из заданного вектора.
/// </summary>
[CustomFunction]
public sealed class NormalizeFunctionForVector3 : ICustomFunction<Vector3, Vector3>
{
    /// <inheritdoc />
    public string Name => "Normalize";

    /// <inheritdoc />
    public string Description => Strings.NormalizeDescription;

    /// <summary>
    /// Evaluates the specified evaluation context.
    /// </summary>
    /// <param name="evaluationContext">The evaluation context.</param>
    /// <param name="target">Заданный вектор.</param>
    /// <returns>
    /// Возвращает нормализованный вектор (с единичной длиной и теми же направлениями) из заданного вектора.
    /// </returns>
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 target) =>
        target.Normalize();
}
