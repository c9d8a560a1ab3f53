/*
 * Immutable 2D position made of two Coordinate values, with distance, coordinate-system transform,
 * rotation, scaling and equality helpers. Distances go through Vector2D in metres: both positions
 * become vectors, are subtracted, and the length is wrapped back into a Distance. Plain equality
 * compares each Coordinate exactly, while the epsilon overload compares the Euclidean distance.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    [Serializable]
    public sealed class Position2D : IEquatable<Position2D>
    {
        public Position2D(Coordinate x, Coordinate y)
        {
            Guard.ThrowIf.Argument.IsNull(x, nameof(x));
            Guard.ThrowIf.Argument.IsNull(y, nameof(y));
            X = x;
            Y = y;
        }


        public Coordinate X { [Pure] get; }

        public Coordinate Y { [Pure] get; }

        public static Position2D Zero { get; } = new Position2D(Coordinate.FromM(0d), Coordinate.FromM(0d));


        [Pure]
        public Distance DistanceFromZero()
        {
            return DistanceTo(Zero);
        }


        [Pure]
        public Distance DistanceTo(Position2D position)
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));
            return Distance.FromM((this.ToVector() - position.ToVector()).Length());
        }


        /// <summary>
        /// Treats this position as given in the frame of coordinateSystem. Each coordinate scales
        /// that system's matching axis vector, and the system's origin is then added. With axes X =
        /// (0, 1), Y = (-1, 0) and origin (10, 0), the position (1, 0) maps to (0, 1) and then to
        /// (10, 1).
        /// </summary>
        [Pure]
        public Position2D ToNewCoordinateSystem(CoordinateSystem2D coordinateSystem)
        {
            Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
            var xNew = X * coordinateSystem.X.X + Y * coordinateSystem.Y.X;
            var yNew = X * coordinateSystem.X.Y + Y * coordinateSystem.Y.Y;
            var localPoint = new Position2D(xNew, yNew).ToPoint();
            return (localPoint + coordinateSystem.Position.ToVector()).ToPosition();
        }


        [Pure]
        public Position2D Rotate(Position2D center, Angle angle)
        {
            var cos = angle.Sin;
            var sin = angle.Cos;
            var x = (X - center.X) * sin - (Y - center.Y) * cos;
            var y = (X - center.X) * cos + (Y - center.Y) * sin;
            return new Position2D(x + center.X, y + center.Y);
        }


        [Pure]
        public override bool Equals(object obj)
        {
            // The reference check short-circuits identical instances. Otherwise a null or
            // non-Position2D argument becomes null and the typed Equals returns false.
            return ReferenceEquals(this, obj) || Equals(obj as Position2D);
        }


        [Pure]
        public override int GetHashCode()
        {
            // unchecked lets the 397 multiply wrap instead of throwing on overflow, and the hash
            // uses the same two coordinates that Equals compares.
            unchecked
            {
                return (X.GetHashCode()*397) ^ Y.GetHashCode();
            }
        }


        [Pure]
        public bool Equals(Position2D other)
        {
            return other is not null && X.Equals(other.X) && Y.Equals(other.Y);
        }


        [Pure]
        public bool Equals(Position2D other, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            // Measuring the difference from Zero gives the Euclidean distance between the two
            // positions. A gap of (3, 4) m therefore measures 5 m and passes when epsilon is 5 m.
            return new Position2D(X - other.X, Y - other.Y).DistanceFromZero() <= epsilon;
        }


        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}";
        }


        public static Position2D operator *(Position2D point, double scaleFactor)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));
            return new Position2D(point.X * scaleFactor, point.Y * scaleFactor);
        }
    }
}
