/*
 * Turns a distance along a trace segment into a matrix giving the position and orientation at that
 * point. CalculateTransformation picks a straight-line or an arc walk by interpolation type. The
 * arc walk takes the points three at a time and measures a triple as straight lines when it
 * reduces to a line or no circle fits it. A running length passed by ref builds up across these
 * pieces until one of them reaches the offset. With fewer than two points, or when no piece yields
 * a result, identity is returned rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.ValueObjects.Formulas;

namespace Galmeria.Geometry.Axes
{
    /// <summary>
    /// Provides calculations for trace axiss positions on trace segments.
    /// </summary>
    public static partial class PositionOnAxisHelper
    {
        /// <summary>
        /// Calculates trace axis position and its orientation from offset from trace begin along it.
        /// </summary>
        /// <param name="traceSegmentInterpolation">Trace interpolation type.</param>
        /// <param name="interpolationPoints">Decription of trace axis on segment: a collection of interpolation points.</param>
        /// <param name="offset">Offset from trace begin along this trace segment.</param>
        /// <returns>Trace axis position and its orientation as a Transformation matrix.</returns>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="interpolationPoints" /> is <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="traceSegmentInterpolation" /> is <b>invalid</b>.
        /// </exception>
        public static TransformationMatrix CalculateTransformation(
            TraceSegmentInterpolation traceSegmentInterpolation,
            IReadOnlyList<Position3D> interpolationPoints,
            Meter offset)
        {
            // The null check comes before the switch, so a null list throws ArgumentNullException
            // even when the interpolation value is invalid.
            Guard.ThrowIf.Argument.IsNull(interpolationPoints, nameof(interpolationPoints));
            switch (traceSegmentInterpolation)
            {
                case TraceSegmentInterpolation.Linear:
                    return PositionOnLine(interpolationPoints, offset);

                case TraceSegmentInterpolation.CircularArc:
                    // The index of the arc piece is not needed here and is discarded.
                    return PositionOnArc(interpolationPoints, offset, out _);

                default:
                    // Every value other than Linear and CircularArc throws, including numbers
                    // outside the declared enum members.
                    throw new ArgumentOutOfRangeException(nameof(traceSegmentInterpolation), traceSegmentInterpolation, null);
            }
        }

        private static TransformationMatrix PositionOnLine(IReadOnlyCollection<Position3D> interpolationPoints, Meter offset)
        {
            // A line needs two points; with zero or one point identity is returned.
            if (interpolationPoints.Count < 2)
            {
                return TransformationMatrix.Identity;
            }

            // Only the first and last points are used, so any intermediate points have no effect
            // on a linear segment.
            var point1 = interpolationPoints.First();
            var point2 = interpolationPoints.Last();
            Distance currentLength = Distance.Zero;
            if (TryCalculatePositionOnLine(point1, point2, offset, ref currentLength, out var transformationMatrix))
            {
                return transformationMatrix;
            }

            // When the line calculation reports failure, the result is the same identity as for
            // too few points.
            return TransformationMatrix.Identity;
        }

        internal static TransformationMatrix PositionOnArc(IReadOnlyCollection<Position3D> interpolationPoints, Meter offset, out int arcSegment)
        {
            Guard.ThrowIf.Argument.IsNull(interpolationPoints, nameof(interpolationPoints));

            // Counts the pieces passed before the one that holds the offset: an offset in the
            // second triple leaves 1.
            arcSegment = 0;
            if (interpolationPoints.Count < 2)
            {
                return TransformationMatrix.Identity;
            }

            var currentLength = Distance.Zero;
            foreach (var (point1, point2, point3) in interpolationPoints.GetArcSegments())
            {
                // A triple that reduces to a line is measured only between the two points this
                // call returns.
                if (InterpolationPointExtensions.TryOmitPointToLine(
                    (point1, point2, point3),
                    out var linePoints))
                {
                    if (TryCalculatePositionOnLine(
                        linePoints.Item1,
                        linePoints.Item2,
                        offset,
                        ref currentLength,
                        out var transformationMatrix))
                    {
                        return transformationMatrix;
                    }
                }
                else if (TryCalculatePositionOnArcWithOffset(point1, point2, point3, offset, ref currentLength, out var transformationMatrixOnArc))
                {
                    return transformationMatrixOnArc;
                }

                // Reached only when this piece did not hold the offset, so the count moves on to
                // the next triple.
                arcSegment++;
            }

            return TransformationMatrix.Identity;
        }

        internal static bool TryCalculatePositionOnArcWithOffset(
            Position3D point1, Position3D point2, Position3D point3, Meter offset,
            ref Distance currentLength, out TransformationMatrix transformationMatrix)
        {
            transformationMatrix = TransformationMatrix.Identity;
            CircleBy3PointsResult circle = default;
            // When no circle passes through the three points, the triple is measured as two
            // straight lines instead.
            if (!CircleBy3PointsFinder.TryFind(ref point1, ref point2, ref point3, out circle))
            {
                return TryCalculatePositionOnThreePointLineWithOffset(point1, point2, point3, offset, ref currentLength, out transformationMatrix);
            }

            var arcLength = ArcHelper.ArcLength(point1, point3, circle);
            var previousLength = currentLength;
            currentLength += arcLength;
            // If the total including this arc is still short of the offset, the arc is passed
            // over, but currentLength keeps the added arc length so the next piece is measured
            // from the arc's end.
            if (currentLength.Meter.LessThan(offset, Meter.Epsilon))
            {
                return false;
            }

            // The length left to cover on this arc, divided by the circumference, gives the
            // fraction of a full turn: with radius 2 m (circumference about 12.566 m),
            // previousLength 1 m and offset 4.1416 m, the fraction is 0.25 and the angle is π/2.
            var angle = (offset - previousLength) / (circle.Radius.Meter * 2d * Math.PI) * Angle.TwoPi;
            transformationMatrix = ArcHelper.PositionOnArc(point1, point2, point3, circle, angle);
            return true;
        }

        private static bool TryCalculatePositionOnThreePointLineWithOffset(
            Position3D point1, Position3D point2, Position3D point3, Meter offset,
            ref Distance currentLength, out TransformationMatrix transformationMatrix)
        {
            // The second line is tried only if the first fails, and it takes the same running
            // length, so it continues from wherever the first line left that total.
            return TryCalculatePositionOnLine(point1, point2, offset, ref currentLength, out transformationMatrix)
                   || TryCalculatePositionOnLine(point2, point3, offset, ref currentLength, out transformationMatrix);
        }
    }
}
