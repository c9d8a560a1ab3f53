using static Guard.ThrowIf;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Geometry.Axes;
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая трансформацию  по трассе: позицию и углы поворота.
/// </summary>
[CustomFunction]
public sealed class PositionOnAxisFunction : ICustomFunction<TraceSegmentInterpolation, IReadOnlyList<Position3D>, Meter, TransformationMatrix>
{
    /// <inheritdoc />
    public string Name => "PositionOnAxis";

    /// <inheritdoc />
    public string Description => Resources.Strings.PositionOnAxisDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="traceSegmentInterpolation">Кривая интерполяции.</param>
    /// <param name="interpolationPoints">Последовательность точек, через которые проходит кривая.</param>
    /// <param name="offset">Смещение от начала сегмента.</param>
    /// <returns>Трансформация по трассе: позиция и углы поворота.</returns>
    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TraceSegmentInterpolation traceSegmentInterpolation,
        IReadOnlyList<Position3D> interpolationPoints,
        Meter offset)
    {
        // Only the point list is checked; the interpolation kind and the offset are value
        // arguments passed through unchanged. Offset is measured from the start of the segment,
        // and the helper returns both position and rotation as one transformation.
        Argument.IsNull(interpolationPoints);
        return PositionOnAxisHelper.CalculateTransformation(traceSegmentInterpolation, interpolationPoints, offset);
    }
}
