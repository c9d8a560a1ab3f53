/*
 * Converts Length-based positions to LibTessDotNet's Vec3 as plain meter values and back. This
 * lets the tessellator work on doubles while callers keep unit-typed coordinates. A coordinate of
 * 2.5 m becomes 2.5 and returns as 2.5 m. The explicit interface members forward to the public
 * methods.
 */
using Galmeria.GraphicPrimitives;
using LibTessDotNet.Double;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Customization;

internal readonly struct Position3DLibTessVec3Converter : ILibTessVec3Converter<Position3D>
{
    public Vec3 ToVec3(in Position3D position)
    {
        // Each axis is read in meters. The tessellator output is therefore interpreted in meters
        // by ToPosition.
        return new Vec3(ValueObjectsAccess.Meter.ValueInMeter(position.X), ValueObjectsAccess.Meter.ValueInMeter(position.Y), ValueObjectsAccess.Meter.ValueInMeter(position.Z));
    }

    public Position3D ToPosition(in Vec3 vector)
    {
        return new Position3D(ValueObjectsAccess.Meter.FromMeter(vector.X), ValueObjectsAccess.Meter.FromMeter(vector.Y), ValueObjectsAccess.Meter.FromMeter(vector.Z));
    }

    Vec3 ILibTessVec3Converter<Position3D>.ToVec3(in Position3D position)
    {
        return ToVec3(in position);
    }

    Position3D ILibTessVec3Converter<Position3D>.ToPosition(in Vec3 vector)
    {
        return ToPosition(in vector);
    }
}
