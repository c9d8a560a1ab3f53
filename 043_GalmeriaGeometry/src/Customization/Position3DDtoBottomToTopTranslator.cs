/*
 * Raises a DTO position, holding raw doubles, by a fixed height on Z only. This gives
 * RoomGeometry's DTO wall path the same bottom-to-top step as the Length-based translator. Unlike
 * that one, the height here is a plain double and is not null-checked.
 */
using Galmeria.GraphicPrimitives.DTO;

namespace Galmeria.Geometry.Customization;

internal readonly struct Position3DDtoBottomToTopTranslator : IBottomToTopTranslator<Position3DDataTransferObject>
{
    private readonly double _height;

    public Position3DDtoBottomToTopTranslator(double height)
    {
        _height = height;
    }

    public Position3DDataTransferObject ToTop(in Position3DDataTransferObject bottom)
    {
        return new Position3DDataTransferObject(bottom.X, bottom.Y, bottom.Z + _height);
    }

    Position3DDataTransferObject IBottomToTopTranslator<Position3DDataTransferObject>.ToTop(in Position3DDataTransferObject bottom)
    {
        return ToTop(in bottom);
    }
}
