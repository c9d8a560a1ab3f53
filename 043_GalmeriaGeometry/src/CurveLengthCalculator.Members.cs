using Galmeria.Common.ValueObjects.Formulas;
using Galmeria.Geometry.Axes;

namespace Galmeria.Geometry
{
    public static partial class CurveLengthCalculator
    {
        /// <summary>
        /// Length of a straight trace segment: from its first to its last point, as
        /// <see cref="PositionOnAxisHelper.CalculateTransformation"/> measures it. Fewer than two points give zero.
        /// </summary>
        public static Distance LineLength(IReadOnlyList<Position3D> interpolationPoints)
        {
            Guard.ThrowIf.Argument.IsNull(interpolationPoints);

            return interpolationPoints.Count < 2
                ? Distance.Zero
                : interpolationPoints[0].DistanceTo(interpolationPoints[interpolationPoints.Count - 1]);
        }

        /// <summary>
        /// Length of one (begin, middle, end) piece, measured the way positions are placed on it: a piece with two
        /// coinciding points is a line, three points on no circle are two lines, any other piece is an arc.
        /// </summary>
        internal static Distance SegmentLength((Position3D Begin, Position3D Middle, Position3D End) segment)
        {
            if (segment.TryOmitPointToLine(out var line))
            {
                return line.Item1.DistanceTo(line.Item2);
            }

            var (begin, middle, end) = segment;
            if (!CircleBy3PointsFinder.TryFind(begin, middle, end, out var circle))
            {
                return begin.DistanceTo(middle) + end.DistanceTo(middle);
            }

            return ArcHelper.ArcLength(begin, end, circle);
        }
    }
}
