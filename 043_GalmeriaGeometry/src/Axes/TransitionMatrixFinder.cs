/*
 * Computes a transformation at the point of an axis nearest to a target, along with the distance
 * to that point. The public method dispatches on interpolation kind. HandleSegment treats one
 * three-point segment: it falls back to line handling when the segment reduces to two points, and
 * otherwise measures along the arc.
 */
namespace Galmeria.Geometry.Axes;

public static partial class TransitionMatrixFinder
{
    public static TransformationMatrix GetTransitionMatrixFromAxisNearestPoint(
        TransformationMatrix targetTransformation,
        TraceSegmentInterpolation traceSegmentInterpolation,
        IReadOnlyList<Position3D> interpolationPoints,
        out Distance offset)
    {
        Guard.ThrowIf.Argument.IsNull(targetTransformation);
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        return traceSegmentInterpolation switch
        {
            TraceSegmentInterpolation.Linear => TransitionMatrixFromLineAxis(targetTransformation,
                interpolationPoints, out offset),

            TraceSegmentInterpolation.CircularArc => TransitionMatrixFromCircularAxis(targetTransformation,
                interpolationPoints, out offset),

            _ => throw new ArgumentOutOfRangeException(nameof(traceSegmentInterpolation), traceSegmentInterpolation,
                null)
        };
    }

    private static TransformationMatrix HandleSegment(
        Position3D target,
        (Position3D P1, Position3D P2, Position3D P3) segment,
        Distance segmentLength,
        out Distance nearestPointOffset)
    {
        if (segment.TryOmitPointToLine(out (Position3D P1, Position3D P2) lineVertices))
        {
            return ComputeTransformationOnLine(target, lineVertices.P1,
                lineVertices.P2, segmentLength, out nearestPointOffset);
        }

        (Position3D P1, Position3D P2, Position3D P3) = segment;
        nearestPointOffset = ArcHelper.LengthToNearestPointOnArc(target, P1, P2, P3);

        // The nearest-point length is capped at the segment length within epsilon, so for example
        // 2.0000001 on a 2 m segment becomes 2.
        if (nearestPointOffset.GreaterThanOrEqual(segmentLength, Distance.Epsilon))
        {
            nearestPointOffset = segmentLength;
        }

        Distance parameter = Distance.Zero;
        // The arc parameter starts at zero and is passed by reference. If no point can be placed
        // on the arc at that offset, an invariant failure is thrown instead of a result being
        // returned.
        Guard.ThrowIf.Invariant.Failed(
            PositionOnAxisHelper.TryCalculatePositionOnArcWithOffset(P1, P2, P3, nearestPointOffset.Meter, ref parameter,
                out TransformationMatrix transformation),
            "Unable to compute position on arc segment");

        return transformation;
    }
}
