/*
 * Maps a bottom position to its matching top position.
 */
namespace Galmeria.Geometry.Customization;

internal interface IBottomToTopTranslator<TPosition> where TPosition : struct
{
    TPosition ToTop(in TPosition bottom);
}
