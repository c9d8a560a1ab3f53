/*
 * Converts between a position type and LibTessDotNet's double-precision Vec3, in both directions.
 */
using LibTessDotNet.Double;

namespace Galmeria.Geometry.Customization;

internal interface ILibTessVec3Converter<TPosition> where TPosition : struct
{
    Vec3 ToVec3(in TPosition position);

    TPosition ToPosition(in Vec3 vector);
}
