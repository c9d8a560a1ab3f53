/*
 * Builds WPF tiled brushes that imitate two GDI+ hatch styles. Each tile is 12 by 12 units and
 * holds one straight 1-unit line in the foreground colour, drawn as a stroke only since the
 * geometry fill brush is null; the DrawingBrush repeats the tile across the filled area. Any other
 * HatchStyle makes CreateHatchBrush throw NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Galmeria.Wpf;

namespace Galmeria.Studio.Drawing
{
    public static class HatchBrushCreator
	{
		public static Brush CreateHatchBrush(System.Drawing.Drawing2D.HatchStyle hatchStyle, Galmeria.Utils.CwColor foreground, Galmeria.Utils.CwColor background)
		{
			switch (hatchStyle)
			{
                case System.Drawing.Drawing2D.HatchStyle.Horizontal:
                    return GetHorizontalBrush(background, foreground);
                case System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal: 
					return GetWideUnwrapDiagonalBrush(background, foreground);
                default:
                    break;
            }
			throw new NotSupportedException();
		}

		private static System.Windows.Media.Brush GetHorizontalBrush(Galmeria.Utils.CwColor background,Galmeria.Utils.CwColor foreground)
		{
            int width = 12;
            int height = 12;
            var lineGeometry = new GeometryGroup();
            // The line runs at y 6 from x -5 to 17, past both tile edges, and the absolute Viewbox
            // of 0,0,12,12 crops the drawing to the tile so neighbouring tiles join into one
            // continuous stripe every 12 units.
            lineGeometry.Children.Add(CreateLine(-5, height / 2, width + 5, height / 2 ));
			var pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(foreground)), 1);
            var geomDrawing = new GeometryDrawing(null, pen, lineGeometry);
            var drawGroup = new DrawingGroup();
            drawGroup.Children.Add(geomDrawing);
            return new DrawingBrush(drawGroup) { ViewboxUnits = BrushMappingMode.Absolute, Viewbox = new Rect(0, 0, width, height), ViewportUnits = BrushMappingMode.Absolute, Viewport= new Rect(0, 0, width, height), TileMode = TileMode.Tile };
        }

		private static Brush GetWideUnwrapDiagonalBrush(Galmeria.Utils.CwColor background, Galmeria.Utils.CwColor foreground)
		{
            int w = 12;
            int h = 12;

            var lineGeometry = new GeometryGroup();
            // Goes from (-5, 17) to (17, -5), rising to the right in y-down coordinates; with no
            // Viewbox set, the drawing's full bounds are mapped onto each 12 by 12 viewport tile.
            lineGeometry.Children.Add(CreateLine(-5, h + 5, w + 5, -5));
            var pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(foreground)), 1);
            var geomDrawing = new GeometryDrawing(null, pen, lineGeometry);
            var drawGroup = new DrawingGroup();
            drawGroup.Children.Add(geomDrawing);
            return new DrawingBrush(drawGroup) { ViewportUnits = BrushMappingMode.Absolute, Viewport = new Rect(0, 0, w, h), TileMode = TileMode.Tile };
        }

        private static LineGeometry CreateLine(int x1, int y1, int x2, int y2)
        {
            return new LineGeometry(new Point(x1, y1), new Point(x2, y2));
        }
    }
}
