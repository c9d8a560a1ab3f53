using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая точку, ближайшую к исходной точке и лежащую на линии, которая проходит через точку-начало и параллельна направлению.
/// </summary>
[CustomFunction]
public sealed class NearestPointAtLineFunction : ICustomFunction<Position3D, Position3D, Vector3, Position3D>
{
    /// <inheritdoc />
    public string Name => "NearestPointAtLine";

    /// <inheritdoc />
    public string Description => Strings.NearestPointAtLine;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="target">Исходная точка.</param>
    /// <param name="pointOnLine">Точка начала отсчета прямой.</param>
    /// <param name="direction">Направление.</param>
    /// <returns>Возвращает точку, ближайшую к исходной точке и лежащую на линии, которая проходит через точку-начало и параллельна направлению.</returns>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D target, Position3D pointOnLine, Vector3 direction) =>
        target.NearestPointAtLine(ref pointOnLine, ref direction);
}
