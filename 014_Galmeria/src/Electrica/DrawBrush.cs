/*
 * Two small brush types: DrawBrush holds a single color fixed at construction, and
 * AcadDrawHatchBrush passes a hatch style and two colors unchanged to DrawHatchBrush.
 */
using Galmeria.Studio.Drawing;
using Galmeria.Utils;

namespace Galmeria.Electrica
{
    class DrawBrush : IDrawBrush
    {
        public DrawBrush(CwColor color)
        {
            Color = color;
        }

        /// <summary>
        /// Only the constructor assigns the color, because the setter is private.
        /// </summary>
        public CwColor Color { get; private set; }
        
        /// <summary>
        /// Holds no resources of its own, so disposing does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Класс описывающий Haches - штриховку трасс кабелей.
    /// </summary>
    class AcadDrawHatchBrush : DrawHatchBrush
    {
        public AcadDrawHatchBrush(System.Drawing.Drawing2D.HatchStyle hatchstyle, CwColor foreColor, CwColor backColor) : base(hatchstyle, foreColor, backColor)
        {
        }
    }
}
