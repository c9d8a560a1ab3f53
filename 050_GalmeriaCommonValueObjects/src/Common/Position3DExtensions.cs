/*
 * Projects a 3D position onto the XY plane by dropping Z.
 */
namespace Galmeria.Common.ValueObjects.Common
{
    public static class Position3DExtensions
    {
        public static Position2D WithoutZCoordinate(this in Position3D position) => new(position.X, position.Y);
    }
}
