using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, Возвращающая матрицу трансформации, развернутую на 180 градусов вокруг Z.
/// </summary>
[CustomFunction]
public sealed class RevertZDirectionAroundXFunction : ICustomFunction<TransformationMatrix, TransformationMatrix>
{
    /// <inheritdoc />
    public string Name => "RevertZDirectionAroundX";

    /// <inheritdoc />
    public string Description => Strings.ReverseZDirectionAroundXDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">Матрица трансформации.</param>
    /// <returns>
    /// Матрица трансформации, развернутая на 180 градусов вокруг Z.
    /// </returns>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value)
    {
        // The matrix is checked for null before the rotation is applied to it.
        Argument.IsNull(value);
        // The result comes from the matrix's own reversal method; the input argument is passed in
        // and the returned matrix is what the formula receives.
        return value.RevertZDirectionAroundX();
    }
}
