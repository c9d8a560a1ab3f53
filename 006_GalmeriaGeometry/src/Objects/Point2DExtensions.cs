/*
 * Converts a Point2D into a Vector2D with the same components, or into a Position2D whose raw
 * values are read as metres through Coordinate.FromM.
 */
using JetBrains.Annotations;
using Galmeria.ValueObjects.Common;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public static class Point2DExtensions
    {
        [Pure]
        public static Vector2D ToVector(this Point2D point2D)
        {
            return new Vector2D(point2D.X, point2D.Y);
        }

        [Pure]
        public static Position2D ToPosition(this Point2D point2D)
        {
            return new Position2D(Coordinate.FromM(point2D.X), Coordinate.FromM(point2D.Y));
        }
    }
}
