/*
 * Converts a Vector2D to a Point2D with the same components, or to a Position2D by reading each
 * component as metres.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public static class Vector2DExtensions
    {
        [Pure]
        public static Point2D ToPoint(this Vector2D vector)
        {
            return new Point2D(vector.X, vector.Y);
        }


        [Pure]
        public static Position2D ToPosition(this Vector2D vector)
        {
            return new Position2D(Coordinate.FromM(vector.X), Coordinate.FromM(vector.Y));
        }
    }
}
