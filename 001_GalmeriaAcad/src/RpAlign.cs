/*
 * Nine alignments numbered 1 to 9 column by column: top, middle, bottom within left, then center,
 * then right.
 */
namespace Galmeria.Acad
{
    public enum RpAlign
    {
        aTopLeft = 1,
        aMiddleLeft = 2,
        aBottomLeft = 3,
        aTopCenter = 4,
        aMiddleCenter = 5,
        aBottomCenter = 6,
        aTopRight = 7,
        aMiddleRight = 8,
        aBottomRight = 9
    }
}
