/*
 * Converts a Position2D to a Point2D or a Vector2D by taking each coordinate's value in metres,
 * which is the unit the Position2D distance methods rely on.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public static class Position2DExtensions
    {
        [Pure]
        public static Point2D ToPoint(this Position2D position2D)
        {
            return new Point2D(position2D.X.GetValueInM().Value, position2D.Y.GetValueInM().Value);
        }


        [Pure]
        public static Vector2D ToVector(this Position2D position2D)
        {
            return new Vector2D(position2D.X.GetValueInM().Value, position2D.Y.GetValueInM().Value);
        }
    }
}
