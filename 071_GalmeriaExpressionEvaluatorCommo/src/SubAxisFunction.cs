using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry.Axes;
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая подмножество точек через которые проходит кривая.
/// Осуществляется при помощи аппроксимированной кривой Без́ье.
/// </summary>
[CustomFunction]
public sealed class SubAxisFunction : ICustomFunction<IReadOnlyList<Position3D>, TraceSegmentInterpolation, Distance, Distance, IReadOnlyList<Position3D>>
{
    /// <inheritdoc />
    public string Name => "SubAxis";

    /// <inheritdoc />
    public string Description => Strings.SubAxisDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="points">Точки.</param>
    /// <param name="interpolation">Интерполяция кривой.</param>
    /// <param name="beginOffset">Смещение начала.</param>
    /// <param name="endOffset">Смещение конца.</param>
    /// <exception cref="ArgumentNullException">points.</exception>
    /// <returns>
    /// Подмножество точек через которые проходит кривая.
    /// </returns>
    public IReadOnlyList<Position3D> Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Position3D> points, TraceSegmentInterpolation interpolation, Distance beginOffset, Distance endOffset)
    {
        // The point list is required; interpolation and the begin and end offsets are passed to
        // the helper unchanged, and the result is a new subset of points along the curve.
        Argument.IsNull(points);
        return SubAxisHelper.SubAxis(points, interpolation, beginOffset, endOffset);
    }
}
