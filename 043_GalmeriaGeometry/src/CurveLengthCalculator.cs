using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Geometry.Axes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    /// <summary>
    /// Support class for calculating the length along curves between interpolation points.
    /// </summary>
    public static partial class CurveLengthCalculator
    {
        /// <summary>
        /// Calculate a the length of the curve between interpolation points.
        /// </summary>
        /// <param name="interpolationPoints">Interpolation points.</param>
        /// <param name="interpolation">Curve interpolation type between two points.</param>
        /// <returns>The path length along the trace segment.</returns>
        public static Distance CalculateLength(IReadOnlyList<Position3D> interpolationPoints, TraceSegmentInterpolation interpolation)
        {
            // Any interpolation other than Line or Arc throws.
            Guard.ThrowIf.Argument.IsNull(interpolationPoints);

            return interpolation switch
            {
                TraceSegmentInterpolation.Linear => LineLength(interpolationPoints),
                TraceSegmentInterpolation.CircularArc => ArcLength(interpolationPoints),
                _ => throw new ArgumentOutOfRangeException(nameof(interpolation), interpolation, null)
            };
        }

        /// <summary>
        /// Calculate the length of an arc defined by three points using a formula based on a finite approximation by a circle.
        /// </summary>
        /// <param name="interpolationPoints">Interpolation points.</param>
        /// <returns>The path length along the trace segment.</returns>
        public static Distance ArcLength(IEnumerable<Position3D> interpolationPoints)
        {
            Guard.ThrowIf.Argument.IsNull(interpolationPoints);

            // The points are split into arc segments and their lengths summed; an input yielding
            // no segments gives Distance.Zero.
            return interpolationPoints
                .GetArcSegments()
                .Aggregate(Distance.Zero, (current, segment) => current + SegmentLength(segment));
        }
    }
}
