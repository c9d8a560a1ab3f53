/*
 * Nine alignments numbered 1 to 9 row by row, unlike RpAlign, which runs column by column.
 */
namespace Galmeria.Acad
{
    public enum TextAlignment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }
}
