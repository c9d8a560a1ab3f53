/*
 * Holds an origin position and three axis vectors for a 3D frame; the one-argument constructor
 * uses the standard X, Y and Z axes.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public sealed class CoordinateSystem3D
    {
        public CoordinateSystem3D(Position3D position, Vector3D x, Vector3D y, Vector3D z)
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));

            // Only the position is null-checked; the axis vectors are stored exactly as passed,
            // with no length or perpendicularity check.
            Position = position;
            X = x;
            Y = y;
            Z = z;
        }

        public CoordinateSystem3D(Position3D position)
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));

            Position = position;
            X = Vector3D.XAxis;
            Y = Vector3D.YAxis;
            Z = Vector3D.ZAxis;
        }

        public Position3D Position { get; }

        public Vector3D X { get; }

        public Vector3D Y { get; }

        public Vector3D Z { get; }
    }
}
