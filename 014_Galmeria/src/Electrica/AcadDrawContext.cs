/*
 * Turns the generic drawing calls of DrawAcadContextBase into entities added to an AcadComplex
 * instead of painted pixels. Each primitive sets color and line weight on the shared
 * ToolwareModule draw service, maps its coordinates through Transform, hands them to one of the
 * Complex add methods, and then calls complexReset so the next primitive starts from a clean
 * state. DrawString takes its color from a brush, not a pen. FillRectangle and Dispose do nothing,
 * and Clear empties the complex whatever color it is given.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Studio.Drawing;
using Galmeria.Utils;
using PointF = System.Drawing.PointF;

#endregion

namespace Galmeria.Electrica
{
    public class AcadDrawContext : DrawAcadContextBase
    {
        private AcadComplex Complex
        {
            get;
            set;
        }

        /// <summary>
        /// One brush set per context; Brushes returns this same instance every time.
        /// </summary>
        private IDrawBrushes _brushes = new DrawBrushes();
        public AcadDrawContext(AcadComplex acadComplex)
        {
            Complex = acadComplex;
            // Mirrors the Y axis, so screen-style coordinates where Y grows downward become
            // drawing coordinates where Y grows upward; for example (3, 4) becomes (3, -4).
            Transform = new Matrix(1, 0, 0, -1, 0, 0); 
        }
        public override void Dispose()
        {
        }

        public override void DrawLine(DrawPen pen, PointF start, PointF end)
        {
            SetPen(pen);
            var pts = new PointF[]
                      {
                          start,
                          end
                      };
            Transform.TransformPoints(pts);
            Complex.addLineToComplex(new Point3d(pts[0].X, pts[0].Y, 0), new Point3d(pts[1].X, pts[1].Y, 0));
            ResetPen();
        }

        public override void DrawEllipse(DrawPen pen, double x, double y, double width, double height)
        {
            SetPen(pen);
            // The bounding box becomes a centre and a half-width major axis: x=0, y=0, width=10,
            // height=4 gives centre (5, 2) and axis (5, 0), which the mirror maps to (5, -2) and
            // (5, 0), with ratio 4/10 = 0.4.
            var centr = new PointF((float)(x + width / 2.0), (float)(y + height / 2.0));
            var p2 = new PointF((float)(width / 2.0), 0f);
            var pts = new PointF[]
                      {
                          centr
                      };
            Transform.TransformPoints(pts);

            var vectr = new PointF[]
                        {
                            p2
                        };
            Transform.TransformVectors(vectr);

            var axis = new Point3d(0, 0, 1);
            var vect2 = new Point3d(vectr[0].X , vectr[0].Y, 0);
            // The last argument is height/width; a zero width gives infinity or NaN rather than
            // an exception, since these are doubles.
            Complex.addEllipseToComplex(new Point3d(pts[0].X, pts[0].Y, 0), axis, vect2, height/width);

            ResetPen();
        }
        public override void Clear(CwColor color)
        {
            Complex.Clear();
        }

        public override void FillRectangle(IDrawBrush brush, System.Drawing.RectangleF rect)
        {
        }

        public override void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle, PointF addShift)
        {
            // Text uses the brush color and a GDI width of 1, which ConvertWeigh scales to 9
            // before picking a weight.
            SetColor(brush.Color);
            SetLineWeight(1);

            var strSize = MeasureString(text, fontName, fontHeight);
            var strRect = new RectangleF(pos, strSize);
            var upperLeft  = new PointF(strRect.Left , strRect.Top);
            var upperRight = new PointF(strRect.Right, strRect.Top);
            var ptsCorner = new PointF[]
                            {
                                upperLeft,
                                upperRight
                            };
            Transform.TransformPoints(ptsCorner); //угол в экранные координаты

            PointF upperLeftTrans = new PointF
                                    {
                                        X = ptsCorner[0].X < ptsCorner[1].X ? ptsCorner[0].X : ptsCorner[1].X,
                                        Y = ptsCorner[0].Y < ptsCorner[1].Y ? ptsCorner[0].Y : ptsCorner[1].Y
                                    };
            var vectZero = new PointF(1, 0);

            Matrix rotArr1;
            // The unit vector (1, 0) is turned by angle times Elements[0] through a clone, so
            // Transform itself stays unchanged; with the initial mirror, 90 degrees turns (1, 0)
            // into (0, 1) and then into (0, -1). Without rotation the direction stays (1, 0).
            if (angle != 0)
            {
                rotArr1 = Transform.Clone();
                var rotCoef = Transform.Elements[0];
                rotArr1.Rotate((float)((float)angle*rotCoef) );
                ptsCorner = new[] { vectZero };
                rotArr1.TransformVectors(ptsCorner);
                vectZero = ptsCorner[0];
            }

            // The shift is added after the transform, so it is in drawing units rather than in the
            // caller's units.
            upperLeftTrans.X += addShift.X;
            upperLeftTrans.Y += addShift.Y;
            Transform.TransformPoints(ptsCorner);

            Complex.addTextToComplex(new Point3d(upperLeftTrans.X , upperLeftTrans.Y, 0),
                                     new Point3d(vectZero.X , vectZero.Y, 0),
               text, fontName, fontHeight);
            ResetPen();
        }

        public override SizeF MeasureString(string text, string fontName, int fontHeight)
        {
            var strSize = ToolwareModule.AcadServices.DrawService.getTextSize(text, fontName, fontHeight);
            var strSize2 = ToolwareModule.AcadServices.DrawService.getTextSize("0", fontName, fontHeight);
            // Pads the measured box by a fifth of the width and a tenth of the height of "0" in
            // the same font: if "0" measures 5 by 10, a 40 by 10 text becomes 41 by 11.
            strSize.Width += strSize2.Width * 0.2f; 
            strSize.Height += strSize2.Height * 0.1f;
            return strSize;
        }

        public override IDrawBrushes Brushes
        {
            get
            {
                return _brushes;
            }
        }

        public override IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor)
        {
            return new AcadDrawHatchBrush(hatchstyle, foreColor, backColor);
        }

        private void SetColor(CwColor color)
        {
            // Color is set on the draw service, not on Complex, so it stays in effect until
            // complexReset.
            ToolwareModule.AcadServices.DrawService.complexSetColor(color);
        }

        private void SetPen(DrawPen pen)
        {
            SetColor(pen.Color);
            SetLineWeight(pen.Width);
        }

        private void SetLineWeight(double width)
        {
            var nw = ConvertWeigh((width));
            ToolwareModule.AcadServices.DrawService.complexSetLineWeight((int)nw);
        }

        private LineWeigh ConvertWeigh(double weighGdi)
        {
            // Scales the GDI width by 9 and truncates, so 2.5 becomes 22; negative widths map to
            // -1.
            var res = (int)(9*weighGdi);
            if (res < 0)
            {
                return (LineWeigh)(-1);
            }

            // Values are taken in the order Enum.GetValues returns them; a res below the first is
            // raised to the first, otherwise the result is the v[i] with v[i-1] < res <= v[i], and
            // a res above every value gives -1.
            var arr = System.Enum.GetValues(typeof(LineWeigh));
            if ((int)arr.GetValue(0) > res)
            {
                return (LineWeigh)arr.GetValue(0);
            }

            for (int i = 1; i < arr.Length; i++)
            {
                if ((int)arr.GetValue(i-1) < res && res <= (int)arr.GetValue(i))
                {
                    return (LineWeigh)arr.GetValue(i);
                }
            }
                return (LineWeigh)(-1);
        }

        private void ResetPen()
        {
            ToolwareModule.AcadServices.DrawService.complexReset();
        }
    }
}
