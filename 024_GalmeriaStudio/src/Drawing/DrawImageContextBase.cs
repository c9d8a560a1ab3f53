/*
 * Provides the shared part of an image drawing surface: a WPF MatrixTransform holds the current
 * transform, and the Transform property converts it to and from a GDI+ Matrix on every access.
 * Composite shapes are broken down here into calls to the abstract primitives, so lines, polygons,
 * rectangles and rectangle lists all end in DrawLine(pen, PointF, PointF), and the shorter
 * DrawString and FillRectangle overloads forward to their full forms. Mirroring is tracked by
 * IsMirrored and uses Width, so InitNew should run before Mirror or ResetTransform; with Width
 * still 0 the flip only negates the x offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using Galmeria.Platform;
using Galmeria.Utils;
using Image = System.Windows.Controls.Image;

namespace Galmeria.Studio.Drawing
{
    public abstract class DrawImageContextBase : IDrawContext, IDisposable
    {
        /// <summary>
        /// Backing store for the current transform; a new MatrixTransform starts as identity, and
        /// derived classes may replace it through the MatrixTransform property.
        /// </summary>
        private MatrixTransform _transform = new MatrixTransform();

        public double Width { get; protected set; }
        public double Height { get; protected set; }
        protected MatrixTransform MatrixTransform { get { return _transform; } set { _transform = value; } }

        public System.Drawing.Drawing2D.Matrix Transform
        {
            // Each read builds a new GDI+ Matrix copied from the WPF matrix, narrowing doubles to
            // float; changing the returned object alters nothing until it is assigned back, which
            // is why the transform methods below read, modify and reassign.
            get
            {
                var matrix = MatrixTransform.Matrix;
                System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(
                    (float)matrix.M11, (float)matrix.M12, (float)matrix.M21, (float)matrix.M22, (float)matrix.OffsetX, (float)matrix.OffsetY);
                return transform;
            }
            set
            {
                // Elements is ordered M11, M12, M21, M22, OffsetX, OffsetY, the same order the WPF
                // Matrix constructor takes; the values go into the existing MatrixTransform rather
                // than replacing that object.
                MatrixTransform.Matrix = new System.Windows.Media.Matrix(
                    value.Elements[0], value.Elements[1], value.Elements[2], value.Elements[3], value.Elements[4], value.Elements[5]);
            }
        }

        protected virtual void Init()
        { }

        public virtual void InitNew(int width, int height)
        {
            // Size is stored before Init so an override of Init can already read Width and Height.
            Width = width;
            Height = height;
            Init();
        }

        /// <summary>
        /// Flips about the vertical centre: negating M11 and setting OffsetX to Width - OffsetX maps x to
        /// Width - x, e.g. with Width 100 an x of 30 lands at 70. Calling it twice restores the
        /// flag.
        /// </summary>
        public void Mirror()
        {
            IsMirrored = !IsMirrored;
            // Each Transform read on this line is a fresh copy of the same current matrix, so the
            // flip is built from the transform as it stood before this assignment.
            Transform = new System.Drawing.Drawing2D.Matrix(-Transform.Elements[0], Transform.Elements[1], Transform.Elements[2], Transform.Elements[3], (float)Width - Transform.OffsetX, Transform.OffsetY);
        }

        public bool IsMirrored { get; set; }

        /// <summary>
        /// Order chooses whether the translation is applied before (Prepend) or after (Append) the
        /// existing transform.
        /// </summary>
        public void TranslateTransform(double dx, double dy, System.Drawing.Drawing2D.MatrixOrder order)
        {
            var t = Transform;
            t.Translate((float)dx, (float)dy, order);
            Transform = t;
        }

        /// <summary>
        /// The angle is in degrees, as GDI+ Matrix.Rotate expects, applied in the given order.
        /// </summary>
        public void RotateTransform(double angle, System.Drawing.Drawing2D.MatrixOrder order)
        {
            var t = Transform;
            t.Rotate((float)angle, order);
            Transform = t;
        }

        /// <summary>
        /// Without an order argument GDI+ prepends the translation to the existing transform.
        /// </summary>
        public void TranslateTransform(double dx, double dy)
        {
            var t = Transform;
            t.Translate((float)dx, (float)dy);
            Transform = t;
        }

        /// <summary>
        /// After a reset, mirroring is applied again so a mirrored surface stays mirrored. This
        /// path applies the same flip as Mirror.
        /// </summary>
        public void ResetTransform()
        {
            var t = Transform;
            t.Reset();
            Transform = t;
            // Reset leaves identity, so the flip gives M11 = -1 and OffsetX = Width; with Width
            // 100 a point at x 10 is drawn at 90.
            if (IsMirrored)
                Transform = new System.Drawing.Drawing2D.Matrix(-Transform.Elements[0], Transform.Elements[1], Transform.Elements[2], Transform.Elements[3], (float)Width - Transform.OffsetX, Transform.OffsetY);
        }

        public virtual void DrawLine(DrawPen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(pen, new System.Drawing.PointF((float)x1, (float)y1), new System.Drawing.PointF((float)x2, (float)y2));
        }

        /// <summary>
        /// Draws points.Length - 1 connected segments; an array of zero or one point draws nothing.
        /// </summary>
        public virtual void DrawLines(DrawPen pen, System.Drawing.PointF[] points)
        {
            for (int i = 0; i < points.Length - 1; ++i)
            {
                DrawLine(pen, points[i], points[i + 1]);
            }
        }

        /// <summary>
        /// Draws the open chain first, then one closing segment between the first and last points;
        /// the array must hold at least one point because the closing line reads points[0], and a
        /// single point gives one zero-length line.
        /// </summary>
        public virtual void DrawPolygon(DrawPen pen, System.Drawing.PointF[] points)
        {
            for (int i = 0; i < points.Length - 1; ++i)
            {
                DrawLine(pen, points[i], points[i + 1]);
            }
            // Close polygon.
            DrawLine(pen, points[0], points[points.Length - 1]);
        }

        public virtual void DrawRectangle(DrawPen pen, double x, double y, double width, double height)
        {
            // Corners go top-left, top-right, bottom-right, bottom-left, so DrawPolygon produces
            // four edges; e.g. x 10, y 20, width 30, height 5 gives (10,20), (40,20), (40,25),
            // (10,25).
            List<System.Drawing.PointF> list = new List<System.Drawing.PointF>
            {
                new System.Drawing.PointF((float)x, (float)y),
                new System.Drawing.PointF((float)(x + width), (float)y),
                new System.Drawing.PointF((float)(x + width), (float)(y + height)),
                new System.Drawing.PointF((float)x, (float)(y + height))
            };
            DrawPolygon(pen, list.ToArray());
        }

        public virtual void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, System.Drawing.PointF pos)
        {
            // Draws the text unrotated and unshifted: angle 0 and an empty PointF as the extra
            // shift.
            DrawString(text, fontName, fontHeight, brush, pos, 0, new System.Drawing.PointF());
        }

        public virtual void DrawRectangles(DrawPen pen, System.Drawing.RectangleF[] rects)
        {
            // Each rectangle becomes four DrawLine calls through DrawRectangle; an empty array
            // draws nothing.
            for (int i = 0; i < rects.Length; ++i)
            {
                DrawRectangle(pen, rects[i].Left, rects[i].Top, rects[i].Width, rects[i].Height);
            }
        }

        public virtual void FillRectangle(IDrawBrush brush, double x, double y, double width, double height)
        {
            // Narrows the doubles to float before handing off to the abstract RectangleF overload.
            var rect = new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height);
            FillRectangle(brush, rect);
        }

        /// <summary>
        /// The one line primitive every outline method above ends in; derived classes decide how a
        /// pen segment is rendered.
        /// </summary>
        public abstract void DrawLine(DrawPen pen, System.Drawing.PointF start, System.Drawing.PointF end);

        public abstract void Clear(CwColor color);

        public abstract void FillRectangle(IDrawBrush brush, System.Drawing.RectangleF rect);

        public abstract void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, System.Drawing.PointF pos, double angle, System.Drawing.PointF addShift);

        public abstract System.Drawing.SizeF MeasureString(string text, string fontName, int fontHeight);

        public abstract void DrawEllipse(DrawPen pen, double x, double y, double width, double height);

        public abstract IDrawBrushes Brushes { get; }

        public abstract IDrawBrush CreateDrawHatchBrush(System.Drawing.Drawing2D.HatchStyle hatchstyle, CwColor foreColor, CwColor backColor);

        public abstract void Dispose();
    }
}
