using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Galmeria.Utils;

namespace Galmeria.Studio.Drawing
{
    /// <summary>
    /// Drawing surface shared by the bitmap context (WPF drawing) and the CAD contexts: the
    /// primitives, the transform and the brushes the pictures are drawn with.
    /// </summary>
    public interface IDrawContext : IDisposable
    {
        double Width { get; }
        double Height { get; }
        Matrix Transform { get; set; }
        bool IsMirrored { get; set; }
        IDrawBrushes Brushes { get; }

        void InitNew(int width, int height);
        void Mirror();
        void TranslateTransform(double dx, double dy, MatrixOrder order);
        void TranslateTransform(double dx, double dy);
        void RotateTransform(double angle, MatrixOrder order);
        void ResetTransform();

        void Clear(CwColor color);
        void DrawLine(DrawPen pen, PointF start, PointF end);
        void DrawLine(DrawPen pen, double x1, double y1, double x2, double y2);
        void DrawLines(DrawPen pen, PointF[] points);
        void DrawPolygon(DrawPen pen, PointF[] points);
        void DrawRectangle(DrawPen pen, double x, double y, double width, double height);
        void DrawRectangles(DrawPen pen, RectangleF[] rects);
        void DrawEllipse(DrawPen pen, double x, double y, double width, double height);
        void FillRectangle(IDrawBrush brush, RectangleF rect);
        void FillRectangle(IDrawBrush brush, double x, double y, double width, double height);
        void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos);
        void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle, PointF addShift);
        SizeF MeasureString(string text, string fontName, int fontHeight);
        IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor);
    }

    /// <summary>
    /// A brush of a draw context; its color is the one it was made from.
    /// </summary>
    public interface IDrawBrush : IDisposable
    {
        CwColor Color { get; }
    }

    /// <summary>
    /// The stock brushes of a draw context.
    /// </summary>
    public interface IDrawBrushes
    {
        IDrawBrush Black { get; }
        IDrawBrush Window { get; }
        IDrawBrush White { get; }
    }

    /// <summary>
    /// A brush that the bitmap (WPF) context can paint with directly.
    /// </summary>
    public interface IBitmapBrush
    {
        System.Windows.Media.Brush SystemBrush { get; }
    }

    /// <summary>
    /// Pen of a draw context: color, width and dashes (a non-null DashPattern wins over DashStyle).
    /// </summary>
    public class DrawPen
    {
        public DrawPen(CwColor color, float width)
        {
            Color = color;
            Width = width;
            DashStyle = DashStyle.Solid;
        }

        public CwColor Color { get; set; }
        public float Width { get; set; }
        public DashStyle DashStyle { get; set; }
        public float[] DashPattern { get; set; }
    }

    /// <summary>
    /// Stock one-pixel pens.
    /// </summary>
    public static class DrawPens
    {
        public static DrawPen Black
        {
            get { return new DrawPen(CwColors.Black, 1f); }
        }

        public static DrawPen LightGray
        {
            get { return new DrawPen(CwColors.LightGray, 1f); }
        }
    }

    /// <summary>
    /// Hatched brush for contexts that draw the hatch themselves; Color is the fore color.
    /// </summary>
    public class DrawHatchBrush : IDrawBrush
    {
        public DrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor)
        {
            HatchStyle = hatchstyle;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public HatchStyle HatchStyle { get; private set; }
        public CwColor ForeColor { get; private set; }
        public CwColor BackColor { get; private set; }

        public CwColor Color
        {
            get { return ForeColor; }
        }

        public void Dispose()
        {
        }
    }
}
