using System;
using System.Numerics;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Geometry.Predicates
{
    /// <summary>
    /// Geometric predicates - stable computation of orientation and geometric relations.
    /// </summary>
    public static class GeometricPredicates
    {
        /// <summary>
        /// This is an absolute tolerance that does not scale with coordinate size, so for large
        /// drawings only nearly exact collinearity passes the test.
        /// </summary>
        private const double Epsilon = 1e-10;

        /// <summary>
        /// Computes the signed area of the triangle by the vertices (a, b, c).
        /// Result: > 0 - counterclockwise, negative - clockwise.
        /// </summary>
        public static double Orient2D(Vector2 a, Vector2 b, Vector2 c)
        {
            // Each coordinate is widened to double before subtracting, so the differences and the
            // cross product avoid float rounding. The result is twice the signed triangle area;
            // for a(0,0), b(1,0), c(0,1) it gives 1, which is positive for counterclockwise order.
            double acx = (double)a.X - c.X;
            double bcx = (double)b.X - c.X;
            double acy = (double)a.Y - c.Y;
            double bcy = (double)b.Y - c.Y;
            return acx * bcy - acy * bcx;
        }

        /// <summary>
        /// Checks whether a point lies exactly on a segment, taking epsilon into account.
        /// </summary>
        public static bool IsPointOnLineSegment(
            Vector2 point,
            Vector2 segStart,
            Vector2 segEnd)
        {
            // Collinearity check via orientation
            if (Math.Abs(Orient2D(segStart, segEnd, point)) > Epsilon)
                return false;

            // Bounding box check, taking epsilon into account
            if (segStart.X != segEnd.X)
            {
                // A non-vertical segment - we check by X
                return IsBetween(point.X, segStart.X, segEnd.X)
                       && IsBetweenWithEpsilon(point.Y, segStart.Y, segEnd.Y);
            }
            else
            {
                // A vertical segment - we check by Y and X with epsilon
                return IsBetween(point.Y, segStart.Y, segEnd.Y)
                       && IsBetweenWithEpsilon(point.X, segStart.X, segEnd.X);
            }
        }

        /// <summary>
        /// This test is inclusive at both ends and has no tolerance. It is used on the axis along
        /// which the segment actually varies.
        /// </summary>
        private static bool IsBetween(double value, double a, double b)
        {
            var min = Math.Min(a, b);
            var max = Math.Max(a, b);
            return value >= min && value <= max;
        }

        /// <summary>
        /// This test widens the range by Epsilon on each side. It is used on the axis where the
        /// segment may be flat, so rounding in a coordinate that should be equal does not reject
        /// the point.
        /// </summary>
        private static bool IsBetweenWithEpsilon(double value, double a, double b)
        {
            var min = Math.Min(a, b) - Epsilon;
            var max = Math.Max(a, b) + Epsilon;
            return value >= min && value <= max;
        }


        /// <summary>
        /// Returns the parameter t (0 &lt;= t &lt;= 1) if the point lies on the segment,
        /// or `double.NaN` if it does not.
        /// The segment start and end correspond to the parameters 0 and 1.
        /// </summary>
        public static double GetSegmentParameter(
            Vector2 point,
            Vector2 segStart,
            Vector2 segEnd)
        {
            // This returns NaN, not an exception, for a point that is off the segment. Callers
            // must check with double.IsNaN, because comparisons against NaN are always false.
            if (!IsPointOnLineSegment(point, segStart, segEnd))
                return double.NaN;

            Vector2 direction = segEnd - segStart;
            double lengthSquared = direction.LengthSquared();
            // For a degenerate segment the division would blow up, so 0 is returned and the point
            // is treated as the segment start.
            if (lengthSquared < Epsilon)
                return 0.0; // The beginning and end are almost the same

            // This is the projection of the point onto the direction, divided by the squared
            // length. For a segment from (0,0) to (4,0) and the point (1,0), the result is 4/16 =
            // 0.25.
            return Vector2.Dot(point - segStart, direction) / lengthSquared;
        }

        /// <summary>
        /// Checks whether two points coincide with each other with epsilon tolerance.
        /// </summary>
        public static bool IsPointOnPoint(Vector2 p1, Vector2 p2)
        {
            // The per-axis tolerance is 1e-7, which is looser than Epsilon. The orientation checks
            // against the unit offsets ref1 and ref2 also bound the difference to about 1e-5 on
            // each axis.
            const double epsilon = 1e-7;
            Vector2 ref1 = new(p1.X + 1, p1.Y);
            Vector2 ref2 = new(p1.X, p1.Y + 1);
 
            return Orient2D(p1, p2, ref1).EqualsWithEpsilon(0, 1e-05)
                   && Orient2D(p1, p2, ref2).EqualsWithEpsilon(0, 1e-05)
                   && Math.Abs(p1.X - p2.X) < epsilon
                   && Math.Abs(p1.Y - p2.Y) < epsilon;
        }
    }
}
