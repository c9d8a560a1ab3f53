/*
 * Converts a Position3D into a Point3D or a Vector3D whose components are the coordinates' values
 * in metres. A null position is rejected by the guard before any coordinate is read.
 */
using Galmeria.ValueObjects.Common;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public static class Position3DExtensions
    {
        [Pure]
        public static Point3D ToPoint(this Position3D position3D)
        {
            Guard.ThrowIf.Argument.IsNull(position3D, nameof(position3D));
            return new Point3D(position3D.X.GetValueInM().Value, position3D.Y.GetValueInM().Value, position3D.Z.GetValueInM().Value);
        }


        [Pure]
        public static Vector3D ToVector(this Position3D position3D)
        {
            Guard.ThrowIf.Argument.IsNull(position3D, nameof(position3D));
            return new Vector3D(position3D.X.GetValueInM().Value, position3D.Y.GetValueInM().Value, position3D.Z.GetValueInM().Value);
        }
    }
}
