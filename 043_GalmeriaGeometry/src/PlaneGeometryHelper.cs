/*
 * Answers questions about two lines or rays given as a point and a direction. It delegates either
 * to TryGetSingleIntersectionPointForTwoRays or to a classification of the number of intersection
 * points.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    /// <summary>
    /// Represents geometry methods for two dimensional planes.
    /// </summary>
    public static partial class PlaneGeometryHelper
    {
        /// <summary>
        /// Returns the intersection point only when there is exactly one.
        /// </summary>
        public static Position3D GetSingleIntersectionPointForTwoRays(Position3D first, Vector3 firstDirection,
            Position3D second, Vector3 secondDirection)
        {
            if (!TryGetSingleIntersectionPointForTwoRays(
                    first, firstDirection,
                    second, secondDirection,
                    out var result))
            {
                // Raised when the Try method reports failure, which covers both parallel rays and
                // coinciding rays.
                throw new InvalidOperationException(
                    "Rays do not intersect or have an infinite number of intersection points");
            }

            return result;
        }

        public static bool AreLinesIntersectOrCoincide(Position3D first, Vector3 firstDirection, Position3D second, Vector3 secondDirection)
        {
            var type = GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection);
            // Coinciding lines count as Infinity, so they pass here too; only the remaining case,
            // with no common point, returns false.
            return type is NumberOfIntersectionPoints.Infinity or NumberOfIntersectionPoints.One;
        }

        public static bool AreLinesIntersect(Position3D first, Vector3 firstDirection, Position3D second, Vector3 secondDirection)
        {
            // Stricter than AreLinesIntersectOrCoincide: coinciding lines return false here.
            return GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection) is NumberOfIntersectionPoints.One;
        }
    }
}
