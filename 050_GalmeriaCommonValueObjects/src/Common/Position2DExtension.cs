/*
 * Lifts a 2D position into 3D by copying X and Y, with Z set to zero or to a given coordinate.
 */
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public static class Position2DExtension
    {
        [Pure]
        public static Position3D ToPosition3D(in this Position2D position)
        {
            return new Position3D(position.X, position.Y, Meter.Zero);
        }

        [Pure]
        public static Position3D ToPosition3D(in this Position2D position, Meter zCoordinate)
        {
            return new Position3D(position.X, position.Y, zCoordinate);
        }
    }
}
