namespace Galmeria.Geometry.Axes;

/// <summary>
/// The transition matrix leads from the axis frame at the axis point nearest to the target to the target's own
/// frame: target = axis frame * transition.
/// </summary>
public static partial class TransitionMatrixFinder
{
    private static TransformationMatrix TransitionMatrixFromLineAxis(TransformationMatrix targetTransformation,
        IReadOnlyList<Position3D> interpolationPoints, out Distance offset)
    {
        var axisTransformation = ComputeTransformationOnLine(targetTransformation.Translation, interpolationPoints[0],
            interpolationPoints[interpolationPoints.Count - 1], CurveLengthCalculator.LineLength(interpolationPoints), out offset);

        return axisTransformation.Inverse() * targetTransformation;
    }

    private static TransformationMatrix TransitionMatrixFromCircularAxis(TransformationMatrix targetTransformation,
        IReadOnlyList<Position3D> interpolationPoints, out Distance offset)
    {
        var target = targetTransformation.Translation;
        var axisTransformation = TransformationMatrix.Identity;
        var nearestDistance = Distance.MaxValue;
        var segmentStart = Distance.Zero;
        offset = Distance.Zero;

        // Every piece gives its own nearest point; the nearest of them wins, its offset counted from the axis start.
        foreach (var segment in interpolationPoints.GetArcSegments())
        {
            var segmentLength = CurveLengthCalculator.SegmentLength(segment);
            var transformation = HandleSegment(target, segment, segmentLength, out var segmentOffset);
            var distance = target.DistanceTo(transformation.Translation);

            if (distance.LessThan(nearestDistance, Distance.Epsilon))
            {
                nearestDistance = distance;
                axisTransformation = transformation;
                offset = segmentStart + segmentOffset;
            }

            segmentStart += segmentLength;
        }

        return axisTransformation.Inverse() * targetTransformation;
    }

    /// <summary>
    /// The axis frame at the point of the line nearest to <paramref name="target"/>, kept within the line's ends.
    /// </summary>
    private static TransformationMatrix ComputeTransformationOnLine(Position3D target, Position3D point1, Position3D point2,
        Distance segmentLength, out Distance nearestPointOffset)
    {
        var parameter = Math.Clamp(target.GetProjectionParameterAtLine(point1, point2), 0d, 1d);
        nearestPointOffset = Distance.CreateOrThrow(segmentLength.Meter * parameter);

        Distance currentLength = Distance.Zero;
        Guard.ThrowIf.Invariant.Failed(
            PositionOnAxisHelper.TryCalculatePositionOnLine(point1, point2, nearestPointOffset.Meter, ref currentLength,
                out TransformationMatrix transformation),
            "Unable to compute position on line segment");

        return transformation;
    }
}
