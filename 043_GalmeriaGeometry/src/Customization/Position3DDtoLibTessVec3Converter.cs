/*
 * Converts between DTO positions and LibTessDotNet's double-precision Vec3 by copying X, Y and Z
 * one to one, with no unit scaling. The explicit interface members forward to the public methods,
 * so both call routes give identical results.
 */
using Galmeria.GraphicPrimitives.DTO;
using LibTessDotNet.Double;

namespace Galmeria.Geometry.Customization;

internal readonly struct Position3DDtoLibTessVec3Converter : ILibTessVec3Converter<Position3DDataTransferObject>
{
    public Vec3 ToVec3(in Position3DDataTransferObject position)
    {
        return new Vec3(position.X, position.Y, position.Z);
    }

    public Position3DDataTransferObject ToPosition(in Vec3 vector)
    {
        return new Position3DDataTransferObject(vector.X, vector.Y, vector.Z);
    }

    Vec3 ILibTessVec3Converter<Position3DDataTransferObject>.ToVec3(in Position3DDataTransferObject position)
    {
        return ToVec3(in position);
    }

    Position3DDataTransferObject ILibTessVec3Converter<Position3DDataTransferObject>.ToPosition(in Vec3 vector)
    {
        return ToPosition(in vector);
    }
}
