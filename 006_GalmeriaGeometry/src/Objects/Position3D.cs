/*
 * Immutable 3D position of three Coordinate values, mirroring Position2D. Distances are vector
 * lengths in metres, and positions can be mapped out of a local coordinate system, scaled, and
 * added or subtracted component by component. Positions compare either exactly or within a
 * Distance tolerance.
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
    public sealed class Position3D : IEquatable<Position3D>
    {
        public Position3D(Coordinate x, Coordinate y, Coordinate z)
        {
            Guard.ThrowIf.Argument.IsNull(x, nameof(x));
            Guard.ThrowIf.Argument.IsNull(y, nameof(y));
            Guard.ThrowIf.Argument.IsNull(z, nameof(z));
            X = x;
            Y = y;
            Z = z;
        }


        public Coordinate X { [Pure] get; }

        public Coordinate Y { [Pure] get; }

        public Coordinate Z { [Pure] get; }

        public static Position3D Zero { get; } = new Position3D(Coordinate.FromM(0d), Coordinate.FromM(0d), Coordinate.FromM(0d));


        [Pure]
        public Distance DistanceFromZero()
        {
            return DistanceTo(Zero);
        }


        [Pure]
        public Distance DistanceTo(Position3D other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return Distance.FromM((this.ToVector() - other.ToVector()).Length());
        }


        /// <summary>
        /// Each coordinate scales the matching axis vector of coordinateSystem, the three products
        /// are summed component-wise, and the system's Position is added through operator +. With
        /// axes X = (0,1,0), Y = (-1,0,0), Z = (0,0,1) and origin (0,0,5), the position (1,0,0)
        /// becomes (0,1,0) and then (0,1,5).
        /// </summary>
        public Position3D ToNewCoordinateSystem(CoordinateSystem3D coordinateSystem)
        {
            Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
            var x = X*coordinateSystem.X.X + Y*coordinateSystem.Y.X + Z*coordinateSystem.Z.X;
            var y = X*coordinateSystem.X.Y + Y*coordinateSystem.Y.Y + Z*coordinateSystem.Z.Y;
            var z = X*coordinateSystem.X.Z + Y*coordinateSystem.Y.Z + Z*coordinateSystem.Z.Z;
            return new Position3D(x, y, z) + coordinateSystem.Position;
        }


        [Pure]
        public override bool Equals(object obj)
        {
            // There is no reference shortcut here: a null or an object of another type fails the
            // pattern match and returns false.
            return obj is Position3D position && Equals(position);
        }


        [Pure]
        public bool Equals(Position3D other)
        {
            return other is not null && X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }


        [Pure]
        public bool Equals(Position3D other, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            // Passes when the straight-line distance is at most epsilon, with the boundary
            // included.
            return DistanceTo(other) <= epsilon;
        }


        [Pure]
        public override int GetHashCode()
        {
            // unchecked lets the 397 multiplications wrap, and X, Y and Z are folded in that
            // order, matching the coordinates that Equals compares.
            unchecked
            {
                var hashCode = X.GetHashCode();
                hashCode = (hashCode*397) ^ Y.GetHashCode();
                return (hashCode*397) ^ Z.GetHashCode();
            }
        }


        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}; Z = {Z}";
        }


        public static Position3D operator *(Position3D point, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));
            return new Position3D(point.X*scale, point.Y*scale, point.Z*scale);
        }


        public static Position3D operator -(Position3D left, Position3D right)
        {
            return new Position3D(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }


        public static Position3D operator +(Position3D left, Position3D right)
        {
            return new Position3D(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }
    }
}
