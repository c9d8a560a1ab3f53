using static Guard.ThrowIf;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, вычисляющая количество элементов, устанавливаемых на заданном расстоянии друг от друга. Если в последнем сегменте разрыва недостаточно места для нормальной установки последнего элемента, то элемент не закладывается.
/// </summary>
[CustomFunction]
public sealed class RoundFunctionForPointElementCount : ICustomFunction<Distance, Length, Distance, Distance, Distance, int>
{
    /// <inheritdoc />
    public string Name => "Round";

    /// <inheritdoc />
    public string Description => Strings.RoundPointElementCountDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="axisLength">Длина оси.</param>
    /// <param name="distanceBetweenElements">Расстояние между элементами.</param>
    /// <param name="beginOffset">Смещение от пересечения.</param>
    /// <param name="endOffset">Смещение от пересечения.</param>
    /// <param name="minimumLastSegmentLengthBetweenElements">Минимальная длина последнего сегмента.</param>
    /// <returns>
    /// Int.
    /// </returns>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, Distance axisLength, Length distanceBetweenElements, Distance beginOffset, Distance endOffset, Distance minimumLastSegmentLengthBetweenElements)
    {
        // Only the spacing is null-checked; a zero spacing would make the division below
        // unbounded.
        Argument.IsNull(distanceBetweenElements);
        Distance totalOffset = beginOffset + endOffset;
        // Usable length is the axis minus both end offsets. Example: axis 10 m, offsets 1 m and 1
        // m give 8 m.
        Meter availableLengthWidth = axisLength - totalOffset;
        // When the offsets consume more than the whole axis there is nowhere to place even one
        // element.
        if (availableLengthWidth.LessThan(Meter.Zero, Meter.Epsilon))
        {
            return 0;
        }

        // Subtracting the end offset can go negative, which a Distance cannot hold; in that case
        // no minimum applies and it falls back to zero.
        if(!Distance.TryCreate(minimumLastSegmentLengthBetweenElements - endOffset, out Distance minimumLastSegmentLengthBetweenElementsWithEndOffset))
        {
            minimumLastSegmentLengthBetweenElementsWithEndOffset = Distance.Zero;
        }

        // With exactly zero usable length a single element fits only if no minimum last segment is
        // required.
        if (availableLengthWidth.Equals(Meter.Zero, Meter.Epsilon) && minimumLastSegmentLengthBetweenElementsWithEndOffset.Meter > Meter.Zero)
        {
            return 0;
        }

        // Count of elements including the first one at the start. Example: 8 m at 3 m spacing
        // gives 8/3 + 1 ≈ 3.67.
        double trimmedCount = (Distance.CreateOrThrow(availableLengthWidth) / (Distance)distanceBetweenElements) + 1.0;
        // The fractional part times the spacing is the leftover last segment; in the example 0.67
        // × 3 m = 2 m. If that is shorter than the required minimum the extra element is dropped.
        if (((trimmedCount - Math.Floor(trimmedCount)) * distanceBetweenElements).LessThan(minimumLastSegmentLengthBetweenElementsWithEndOffset.Meter, Meter.Epsilon))
        {
            return (int)Math.Floor(trimmedCount);
        }

        return (int)Math.Ceiling(trimmedCount);
    }
}
