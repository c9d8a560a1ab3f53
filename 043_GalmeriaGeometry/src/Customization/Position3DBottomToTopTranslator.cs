/*
 * Raises a Length-based position by a fixed height, changing only Z. RoomGeometry uses it to
 * derive the top ring of the walls and the top cap from the footprint.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Customization;

internal readonly struct Position3DBottomToTopTranslator : IBottomToTopTranslator<Position3D>
{
    private readonly Length _height;

    public Position3DBottomToTopTranslator(Length height)
    {
        Guard.ThrowIf.Argument.IsNull(height);
        _height = height;
    }

    public Position3D ToTop(in Position3D bottom)
    {
        // X and Y are copied, so a point at Z = 0 with a height of 3 m maps to Z = 3 m.
        return new Position3D(bottom.X, bottom.Y, bottom.Z + _height);
    }

    Position3D IBottomToTopTranslator<Position3D>.ToTop(in Position3D bottom)
    {
        return ToTop(in bottom);
    }
}
