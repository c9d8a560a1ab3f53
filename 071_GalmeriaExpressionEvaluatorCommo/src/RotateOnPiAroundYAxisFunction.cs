using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая матрицу транформации, развернутую на пи вокруг Y.
/// </summary>
[CustomFunction]
public sealed class RotateOnPiAroundYAxisFunction : ICustomFunction<TransformationMatrix>
{
    /// <summary>
    /// Computed once from the identity with a half-turn about Y; all evaluations share this single
    /// static instance, so the function takes no arguments and its result is constant.
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation =
        TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.YAxis, Angle.Pi);

    /// <inheritdoc />
    public string Name => "RotateOnPiAroundYAxis";

    /// <inheritdoc />
    public string Description => Strings.RotateOnPiAroundYAxisDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <returns>
    /// Матрица транформации, развернутая на пи вокруг Y.
    /// </returns>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext) =>
        TargetTransformation;
}
