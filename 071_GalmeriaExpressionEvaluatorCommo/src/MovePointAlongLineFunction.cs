using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая точку, расстояние от которой до исходной точки вдоль прямой соответствует заданной длине.
/// </summary>
[CustomFunction]
public sealed class MovePointAlongLineFunction : ICustomFunction<Position3D, Vector3, Distance, Position3D>
{
    /// <inheritdoc />
    public string Name => "MovePointAlongLine";

    /// <inheritdoc />
    public string Description => Strings.MovePointAlongLineDescription;

    /// <summary>
    /// A zero direction has no line to move along and throws.
    /// </summary>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D point, Vector3 direction, Distance distance)
    {
        return point + direction.Normalize() * distance;
    }
}
