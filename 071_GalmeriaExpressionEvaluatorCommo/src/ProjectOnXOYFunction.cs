using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая проекцию в XOY.
/// </summary>
[CustomFunction]
public sealed class ProjectOnXOYFunction : ICustomFunction<TransformationMatrix, Position2D>
{
    /// <inheritdoc />
    public string Name => "ProjectOnXOY";

    /// <inheritdoc />
    public string Description => Strings.ProjectOnXOYDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="matrix">Матрица трансформации.</param>
    /// <returns>Возвращает проекцию в XOY.</returns>
    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix matrix)
    {
        // A null matrix is rejected before its translation is read.
        Argument.IsNull(matrix);
        // Only the translation's X and Y are kept; Z and the rotation part are dropped, so two
        // placements at different heights give the same 2D point.
        return new Position2D(matrix.Translation.X, matrix.Translation.Y);
    }
}
