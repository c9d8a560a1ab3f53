using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая matrix трансформации, развернутая на 1/2 пи вокруг Z.
/// </summary>
[CustomFunction]
public sealed class RotateOnHalfPiAroundZAxisFunction : ICustomFunction<TransformationMatrix>
{
    /// <summary>
    /// Built once from the identity, so every call returns the same instance and never depends on
    /// caller input. Callers must not expect a fresh matrix per evaluation.
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation =
        TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi);

    /// <inheritdoc />
    public string Name => "RotateOnHalfPiAroundZAxis";

    /// <inheritdoc />
    public string Description => Strings.RotateOnHalfPiAroundZAxisDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <returns>
    /// Матрица трансформации, развернутая на 1/2 пи вокруг Z.
    /// </returns>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext) =>
        TargetTransformation;
}
