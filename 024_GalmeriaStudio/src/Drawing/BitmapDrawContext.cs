/*
 * Records drawing commands into a WPF DrawingGroup through an open DrawingContext, taking
 * System.Drawing points, rectangles, pens and dash styles and converting them to WPF ones. Each
 * constructor sets Width and Height and then calls Init, which opens a fresh group, clips it to
 * the canvas and resets Transform to identity. Lines and text positions are mapped through
 * Transform point by point, while rectangles and ellipses push MatrixTransform around the call and
 * pop it afterwards. GetImage wraps the group in a DrawingImage, and Dispose closes the context,
 * so drawing calls are only valid before Dispose.
 */
namespace Galmeria.Studio.Drawing
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Galmeria.Wpf;
    using Media = System.Windows.Media;

    public class BitmapDrawContext : DrawImageContextBase
    {
        /// <summary>
        /// The default canvas is 100 by 100, the same size used when the image source is null.
        /// </summary>
        public BitmapDrawContext()
            : this(100, 100)
        {
        }

        /// <summary>
        /// One brush set per context, created with the object and returned unchanged by Brushes.
        /// </summary>
        readonly IDrawBrushes _brushes = new DrawBrushes();

        public BitmapDrawContext(int width, int height)
        {
            Width = width;
            Height = height;

            // Init builds its clip rectangle from Width and Height, so both must be assigned
            // before this call.
            Init();
        }

        public BitmapDrawContext(Media.ImageSource imageSource)
        {
            // A null source falls back to a 100 by 100 canvas instead of throwing.
            if (imageSource == null)
            {
                Width = 100;
                Height = 100;
            }
            else
            {
                Width = imageSource.Width;
                Height = imageSource.Height;
            }

            Init();
        }

        /// <summary>
        /// Both properties are replaced together in Init; the context writes into DrawingGroup
        /// until it is closed.
        /// </summary>
        Media.DrawingContext DrawingContext { get; set; }
        Media.DrawingGroup DrawingGroup { get; set; }

        /// <summary>
        /// Init can run again on a live object: the old context is closed first, which commits what
        /// it recorded to the old group, and then a new empty group replaces it.
        /// </summary>
        protected sealed override void Init()
        {
            if (DrawingContext != null)
                DrawingContext.Close();
            DrawingGroup = new Media.DrawingGroup();
            DrawingContext = DrawingGroup.Open();
            var geometry = new Media.RectangleGeometry();
            geometry.Rect = new System.Windows.Rect(0, 0, Width, Height);
            // The clip is pushed once and never popped, so it bounds every later command until the
            // context closes.
            DrawingContext.PushClip(geometry);

            // Identity matrix: the elements 1, 0, 0, 1 are the scale and shear terms and the last
            // two are a zero offset.
            Transform = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, 0, 0);
        }

        public override void Clear(Galmeria.Utils.CwColor color)
        {
            // This paints a full-canvas rectangle on top of what is already recorded, so with a
            // translucent colour the earlier drawing still shows through.
            var brsh = new Media.SolidColorBrush(CwColorConverter.Convert(color));
            var rect = new System.Windows.Rect(0, 0, Width, Height);
            DrawingContext.DrawRectangle(brsh, null, rect);
        }

        public override void Dispose()
        {
            if (DrawingContext != null)
            {
                DrawingContext.Close();
                DrawingContext = null;
            }
        }

        public override void DrawLine(DrawPen pen, PointF start, PointF end)
        {
            var points = new[] {start, end};

            // The endpoints are transformed in place rather than pushing MatrixTransform, so the
            // pen width stays in output units and is not scaled like the outlines of rectangles
            // and ellipses.
            Transform.TransformPoints(points);

            DrawingContext.DrawLine(GetPen(pen),
                                    new System.Windows.Point(points[0].X, points[0].Y),
                                    new System.Windows.Point(points[1].X, points[1].Y));
        }

        public override void FillRectangle(IDrawBrush brush, RectangleF rect)
        {
            // Every push here is paired with a Pop so the transform does not carry over into later
            // commands.
            DrawingContext.PushTransform(MatrixTransform);
            var r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            DrawingContext.DrawRectangle(GetBrush(brush), null, r);
            DrawingContext.Pop();
        }

        public override void DrawString(string text,
                                        string fontName,
                                        int fontHeight,
                                        IDrawBrush brush,
                                        PointF pos,
                                        double angle,
                                        PointF addShift)
        {
            // The layout box starts at pos plus addShift and takes its size from MeasureString
            // with the same font and height.
            SizeF textSize = MeasureString(text, fontName, fontHeight);
            var textRect = new System.Windows.Rect(new System.Windows.Point(pos.X + addShift.X, pos.Y + addShift.Y),
                                                   new System.Windows.Size(textSize.Width, textSize.Height));
            var typeface = new Media.Typeface(fontName);

            var formattedText = new Media.FormattedText(text,
                                                        System.Threading.Thread.CurrentThread.CurrentUICulture,
                                                        System.Windows.FlowDirection.LeftToRight,
                                                        typeface,
                                                        fontHeight,
                                                        GetBrush(brush));
            PointF p0 = new PointF((float) textRect.Left, (float) textRect.Top);
            PointF p1 = new PointF((float) textRect.Right, (float) textRect.Top);
            // Only the top-left and top-right corners are transformed; a mirroring transform can
            // swap them, so the minimum x and y are taken. Example: with Transform
            // (-1,0,0,1,200,0) a box from x 10 to 60 maps to 190 and 140, giving a location x of
            // 140.
            var points = new[] {p0, p1};

            Transform.TransformPoints(points);
            textRect.Location = new System.Windows.Point
                                {
                                    X = points[0].X < points[1].X ? points[0].X : points[1].X,
                                    Y = points[0].Y < points[1].Y ? points[0].Y : points[1].Y
                                };


            // Counts the transforms pushed below so exactly that many are popped after DrawText.
            int pushCount = 0;
            if (angle != 0)
            {
                // pl and pr are the transformed left and right edges; pr - pl is the text width
                // after Transform.
                float pl = points[0].X < points[1].X ? points[0].X : points[1].X;
                float pr = points[0].X > points[1].X ? points[0].X : points[1].X;


                DrawingContext.PushTransform(new Media.TranslateTransform(textRect.Location.X, textRect.Location.Y));
                // The angle is multiplied by Elements[0], the x scale, so a mirroring value of -1
                // reverses the rotation direction.
                DrawingContext.PushTransform(new Media.RotateTransform(Transform.Elements[0]*angle));
                pushCount = 2;
                if (IsMirrored)
                {
                    // For mirrored output the text is shifted by its transformed width and its
                    // height.
                    DrawingContext.PushTransform(new Media.TranslateTransform(pr - pl, textSize.Height));
                    ++pushCount;
                }

                // Inside the pushed frame the text is drawn at (0, -height), which puts its
                // bottom-left corner on the translated point.
                textRect.Location = new System.Windows.Point(0, -textSize.Height);
            }
            DrawingContext.DrawText(formattedText, textRect.TopLeft);
            for(int i = 0; i < pushCount; ++i)
                DrawingContext.Pop();
        }

        /// <summary>
        /// The brush does not affect the measured size, so a fixed black brush is used.
        /// </summary>
        public override SizeF MeasureString(string text, string fontName, int fontHeight)
        {
            var typeface = new Media.Typeface(fontName);

            var formattedText = new Media.FormattedText(text,
                                                        System.Threading.Thread.CurrentThread.CurrentUICulture,
                                                        System.Windows.FlowDirection.LeftToRight,
                                                        typeface,
                                                        fontHeight,
                                                        Media.Brushes.Black);
            return new SizeF((float) formattedText.Width, (float) formattedText.Height);
        }

        public override void DrawEllipse(DrawPen pen, double x, double y, double width, double height)
        {
            DrawingContext.PushTransform(MatrixTransform);
            // WPF reads the point as the centre and width/height as radii, so the corner and size
            // are converted here.
            DrawingContext.DrawEllipse(null, GetPen(pen), new System.Windows.Point(x + width/2, y + height/2), width/2, height/2);
            DrawingContext.Pop();
        }

        public override IDrawBrushes Brushes
        {
            get { return _brushes; }
        }

        /// <summary>
        /// backColor is passed twice: once to build the hatch pattern and again to the DrawBrush
        /// wrapper.
        /// </summary>
        public override IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, Galmeria.Utils.CwColor foreColor, Galmeria.Utils.CwColor backColor)
        {
            var b = new DrawBrush(HatchBrushCreator.CreateHatchBrush(hatchstyle, foreColor, backColor), backColor);

            return b;
        }

        /// <summary>
        /// Only an IBitmapBrush yields a WPF brush; any other brush, or null, gives null, which
        /// DrawRectangle treats as no fill.
        /// </summary>
        static System.Windows.Media.Brush GetBrush(IDrawBrush brush)
        {
            var cbrush = brush as IBitmapBrush;
            if (cbrush != null)
                return cbrush.SystemBrush;
            return null;
        }

        /// <summary>
        /// Alpha comes from the pen colour; Custom is mapped to Dash, and styles not listed, such
        /// as Solid, keep the default solid line.
        /// </summary>
        static Media.Pen GetPen(DrawPen pen)
        {
            var col = pen.Color;
            var mb = new Media.SolidColorBrush(Media.Color.FromArgb(col.A, pen.Color.R, pen.Color.G, pen.Color.B));

            var p = new Media.Pen(mb, pen.Width);

            switch (pen.DashStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Custom:
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    p.DashStyle = Media.DashStyles.Dash;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    p.DashStyle = Media.DashStyles.DashDot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    p.DashStyle = Media.DashStyles.DashDotDot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    p.DashStyle = Media.DashStyles.Dot;
                    break;
            }

            // An explicit DashPattern overrides the style chosen above; dash lengths are divided
            // by 1.2 and gap lengths doubled, so {6, 3} becomes {5, 6}.
            if (pen.DashPattern != null)
            {
                var pattern = new System.Collections.Generic.List<double>();
                // зависит от пересчета в пикселы
                for (int i = 0; i < pen.DashPattern.Length; ++i)
                {
                    var value = pen.DashPattern[i];
                    if (i % 2 == 0)
                        value /= 1.2f;
                    else
                        value *= 2;
                    pattern.Add(value);
                }

                p.DashStyle = new Media.DashStyle(pattern, 0);
            }
            return p;
        }

        /// <summary>
        /// The returned image reflects what the group holds, and content recorded by the open
        /// context is committed only when that context is closed.
        /// </summary>
        public Media.ImageSource GetImage()
        {
            return new Media.DrawingImage(DrawingGroup);
        }
    }
}
