/*
 * Lists four joint element kinds: reducer, elbow, cross and tee.
 */
namespace Galmeria.Geometry.Axes;

public static class SubAxisHelper
{
    public static IReadOnlyList<Position3D> SubAxis(IReadOnlyList<Position3D> interpolationPoints,
        TraceSegmentInterpolation interpolation, Distance beginOffset, Distance endOffset)
    {
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        // When both offsets are zero within epsilon there is nothing to trim, so the same list
        // instance is returned.
        if (beginOffset.Equals(Distance.Zero, Distance.Epsilon) && endOffset.Equals(Distance.Zero, Distance.Epsilon))
        {
            return interpolationPoints;
        }

        // One point or none has no length to trim.
        if (interpolationPoints.Count < 2)
        {
            return interpolationPoints;
        }

        return interpolation switch
        {
            TraceSegmentInterpolation.Linear => LinearSubAxis(interpolationPoints, beginOffset, endOffset),
            TraceSegmentInterpolation.CircularArc => ArcSubAxis(interpolationPoints, beginOffset, endOffset),
            _ => throw new ArgumentOutOfRangeException(nameof(interpolation), interpolation, null)
        };
    }

    private static IReadOnlyList<Position3D> LinearSubAxis(IReadOnlyList<Position3D> interpolationPoints,
        Distance beginOffset, Distance endOffset)
    {
        Distance length = CurveLengthCalculator.LineLength(interpolationPoints);

        // Example: a length of 5 with offsets 2 and 3 gives 5 <= 5 within epsilon, so nothing is
        // left and the result is empty.
        if (length.LessThanOrEqual(beginOffset + endOffset, Distance.Epsilon))
        {
            return Array.Empty<Position3D>();
        }

        Position3D beginPoint = PositionOnAxisHelper
            .CalculateTransformation(TraceSegmentInterpolation.Linear, interpolationPoints, beginOffset.Meter)
            .Translation;

        // For a length of 10 with offsets 2 and 3, the two points sit at distances 2 and 7 along
        // the axis.
        Position3D endPoint = PositionOnAxisHelper
            .CalculateTransformation(TraceSegmentInterpolation.Linear, interpolationPoints, length - endOffset)
            .Translation;

        return new[] { beginPoint, endPoint };
    }

    private static IReadOnlyList<Position3D> ArcSubAxis(IReadOnlyList<Position3D> interpolationPoints,
        Distance beginOffset, Distance endOffset)
    {
        Distance length = CurveLengthCalculator.ArcLength(interpolationPoints);

        if (length.LessThanOrEqual(beginOffset + endOffset, Distance.Epsilon))
        {
            return Array.Empty<Position3D>();
        }

        Position3D beginPoint = PositionOnAxisHelper
            .PositionOnArc(interpolationPoints, beginOffset.Meter, out int startSegmentIndex)
            .Translation;
        Meter endOffsetLength = length - endOffset;
        Position3D endPoint = PositionOnAxisHelper
            .PositionOnArc(interpolationPoints, endOffsetLength, out int endSegmentIndex)
            .Translation;

        List<(Position3D P1, Position3D P2, Position3D P3)> segments =
            interpolationPoints.GetArcSegments().ToList();

        (Position3D P1, Position3D P2, Position3D P3) beginSegment = segments[startSegmentIndex];
        Position3D middleBeginPoint = ArcHelper.GetSegmentMiddlePoint(
            (beginSegment.P3, beginSegment.P2, beginSegment.P1), beginPoint);
        // The trimmed begin segment keeps the part from beginPoint to the old P3.
        segments[startSegmentIndex] = (beginPoint, middleBeginPoint, beginSegment.P3);
        (Position3D P1, Position3D P2, Position3D P3) endSegment = segments[endSegmentIndex];
        Position3D middleEndPoint = ArcHelper.GetSegmentMiddlePoint(endSegment, endPoint);
        segments[endSegmentIndex] = (endSegment.P1, middleEndPoint, endPoint);

        // Only the segments from startSegmentIndex through endSegmentIndex are kept before
        // flattening.
        return segments.Skip(startSegmentIndex).Take(endSegmentIndex - startSegmentIndex + 1).GetAnchorPoints()
            .ToList();
    }
}
