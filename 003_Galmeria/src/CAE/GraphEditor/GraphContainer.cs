/*
 * Lays out and draws a 2D chart of the points stored in a GraphItem as a WPF Image. Data values
 * are mapped into a fixed 1000 by 1000 drawing space: ConvertX and ConvertY scale by the data
 * extent, and Points applies optional log10 scaling and flips Y so larger values go up the screen.
 * InitialPoint, the axis end points and the background box are all recomputed from Points on each
 * access, with nothing cached. The constructor builds background, grid, axis and graph layers in
 * that order, and Draw paints them in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Galmeria.CAE.GraphEditor
{
    public class GraphContainer
    {
        /// <summary>
        /// Source of the points, scale types, steps, margins and text sizes; every layout property
        /// reads it again on each call, so edits to the item show up in the next Draw.
        /// </summary>
        GraphItem _graphItem;
        /// <summary>
        /// Drawing layers in paint order, filled by the Create methods.
        /// </summary>
        List<GraphObject> GraphObjects = new List<GraphObject>();
        Typeface _typeface = new Typeface("Times");
        /// <summary>
        /// Fixed extent of the drawing space that ConvertX and ConvertY map the data span onto.
        /// </summary>
        Size _imageSize = new Size(1000, 1000);

        public GraphContainer(GraphItem graphItem)
        {
            _graphItem = graphItem;
            // Order matters: Draw paints layers in list order, so the background goes first and
            // the graph last to stay on top.
            this.CreateBackGround();
            this.CreateGrid();
            this.CreateAxis();
            this.CreateGraph();
        }

        public GraphItem GraphItem { get { return _graphItem; } }

        /// <summary>
        /// Point where the axes cross. It starts from the item's begin values; with XInZero, Y is
        /// snapped toward zero to a multiple of StepY, so MinY 230 and StepY 100 give
        /// Truncate(2.3)*100 = 200, and YInZero does the same for X.
        /// </summary>
        public Point InitialPoint
        {
            get
            {
                double x = this.GraphItem.XBeginValue, y = this.GraphItem.YBeginValue;
                if (this.GraphItem.XInZero)
                    y = Math.Truncate(MinY / StepY) * StepY;
                if (this.GraphItem.YInZero)
                    x = Math.Truncate(MinX / StepX) * StepX;
                return new Point(x, y);
            }
        }

        internal double TextXHeight
        {
            get
            {
                // Measures the X caption at the axis text size in the current UI culture; its
                // height reserves room in BackGroundSize.
                FormattedText formattedText = new FormattedText(this.GraphItem.NameX,
                    System.Threading.Thread.CurrentThread.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    this.Typeface, this.TextSizeAxis,
                    System.Windows.Media.Brushes.Black);
                return formattedText.Height;
            }
        }

        internal double TextYWidth
        {
            get
            {
                FormattedText formattedText = new FormattedText(this.GraphItem.NameY,
                    System.Threading.Thread.CurrentThread.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    this.Typeface, this.TextSizeAxis,
                    Brushes.Black);
                return formattedText.Width;
            }
        }

        internal double TextNameHeight
        {
            get
            {
                FormattedText formattedText = new FormattedText(this.GraphItem.Name,
                    System.Threading.Thread.CurrentThread.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    this.Typeface, this.TextSizeName,
                    Brushes.Black);
                return formattedText.Height;
            }
        }

        public Typeface Typeface { get { return _typeface; } }

        /// <summary>
        /// Horizontal margin added beyond the data at each end, as FieldX percent of the span up to
        /// MaxX; a span of 400 with FieldX 5 gives 20.
        /// </summary>
        public double FieldX
        {
            get
            {
                double startX = this.MinX > 0 ? this.InitialPoint.X : this.MinX;
                return Math.Abs(startX - this.MaxX) * this.GraphItem.FieldX / 100;
            }
        }
        /// <summary>
        /// Negative because screen Y grows downward, so subtracting it in YStartPoint moves the
        /// start below the data and adding it in YFinalPoint moves the end above.
        /// </summary>
        public double FieldY
        {
            get
            {
                double startY = this.MinY < 0 ? this.InitialPoint.Y : this.MinY;
                return -Math.Abs(startY - this.MaxY) * this.GraphItem.FieldY / 100;
            }
        }

        public Point XStartPoint
        {
            get
            {
                double X = this.InitialPoint.X;

                // Without YInZero, the X axis starts at the leftmost point when the data reach
                // into negatives, not at the crossing point.
                if (!this.GraphItem.YInZero && this.MinX < 0)
                    X = this.MinX;

                return new Point(X - this.FieldX, this.InitialPoint.Y);
            }
        }

        public Point YStartPoint
        {
            get
            {
                double Y = this.InitialPoint.Y;
                if (!this.GraphItem.XInZero && this.MinY > 0)
                    Y = this.MinY;
                return new Point(this.InitialPoint.X, Y - this.FieldY);
            }
        }

        public Point XFinalPoint
        {
            get
            {
                double x = this.MaxX;
                // With YInZero off and every X negative, the axis is extended to 0 instead of
                // stopping at MaxX.
                if (!this.GraphItem.YInZero && this.MaxX < 0)
                {
                    x = 0;
                }
                return new Point(x + this.FieldX, this.InitialPoint.Y);
            }
        }

        public Point YFinalPoint
        {
            get
            {
                double y = this.MaxY;
                if (!this.GraphItem.XInZero && this.MaxY > 0)
                    y = 0;
                return new Point(this.InitialPoint.X, y + this.FieldY);
            }
        }

        /// <summary>
        /// Top-left corner of the background, pushed left by the Y caption width and up by the
        /// title height so the captions fit inside.
        /// </summary>
        public Point BackgroundStartPoint
        {
            get
            {
                Point pp = this.XStartPoint;
                return new Point(Math.Min(pp.X, this.XFinalPoint.X) - this.TextYWidth,
                    Math.Min(this.YFinalPoint.Y, this.YStartPoint.Y) - this.TextNameHeight);
            }
        }

        public Size BackGroundSize
        {
            get
            {
                Size size = new Size();

                Point pp = this.XStartPoint;
                // Width is the X axis length plus the Y caption width on both sides; height is the
                // Y axis length plus the title and X caption heights.
                size.Width = Math.Abs(pp.X - this.XFinalPoint.X) + 2 * this.TextYWidth;
                Point point = this.YStartPoint;
                size.Height = Math.Abs(point.Y - this.YFinalPoint.Y) + this.TextNameHeight + this.TextXHeight;
                return size;
            }
        }

        public double MinX
        {
            get
            {
                var points = this.Points;
                if (points.Count == 0) return 0;
                double min = points[0].X;
                foreach (Point p in points)
                {
                    if (p.X < min)
                        min = p.X;
                }
                return min;
            }
        }

        public double MaxX
        {
            get
            {
                var points = this.Points;
                if (points.Count == 0) return 0;
                double max = points[0].X;

                foreach (Point p in points)
                {
                    if (p.X > max)
                        max = p.X;
                }
                return max;
            }
        }

        /// <summary>
        /// Points holds negated Y, so the largest screen Y found here is the smallest data value,
        /// and MaxY likewise returns the smallest screen Y. With no points, both return 0.
        /// </summary>
        public double MinY
        {
            get
            {
                var points = this.Points;
                if (points.Count == 0) return 0;
                double min = points[0].Y;
                foreach (Point p in points)
                {
                    if (p.Y > min)
                        min = p.Y;
                }
                return min;
            }
        }

        public double MaxY
        {
            get
            {
                var points = this.Points;
                if (points.Count == 0) return 0;
                double max = points[0].Y;
                foreach (Point p in points)
                {
                    if (p.Y < max)
                        max = p.Y;
                }
                return max;
            }
        }

        /// <summary>
        /// Step sizes in drawing units, used to snap InitialPoint to the grid.
        /// </summary>
        public double StepX
        {
            get
            {
                return ConvertX(this.GraphItem.StepX);
            }
        }

        public double StepY
        {
            get
            {
                return ConvertY(this.GraphItem.StepY);
            }
        }

        /// <summary>
        /// For a logarithmic X scale, the factor that maps the smallest positive X to 10 so that
        /// its log10 is 1; a smallest X of 0.5 gives 20. The search starts from GraphItem.MaxX, and
        /// -1 is returned when that start stays negative. A linear scale gives 1.
        /// </summary>
        public double LogCoefX
        {
            get
            {
                double coef = 1;
                if (this.GraphItem.ScaleTypeX == ScaleTypes.Logarithmic)
                {
                    double minxwithin = this.GraphItem.MaxX;
                    var pnts = this.GraphItem.GetChildren<GraphPointItem>();
                    foreach (GraphPointItem gpi in pnts)
                        if (gpi.X < minxwithin && gpi.X > 0)
                            minxwithin = gpi.X;
                    if (minxwithin < 0) return -1;
                    coef = 10 / minxwithin;
                }
                return coef;
            }
        }

        public double LogCoefY
        {
            get
            {
                double coef = 1;
                if (this.GraphItem.ScaleTypeY == ScaleTypes.Logarithmic)
                {
                    double minxwithin = this.GraphItem.MaxY;
                    var pnts = this.GraphItem.GetChildren<GraphPointItem>();
                    foreach (GraphPointItem gpi in pnts)
                        if (gpi.Y < minxwithin && gpi.Y > 0)
                            minxwithin = gpi.Y;
                    if (minxwithin < 0) return -1;
                    coef = 10 / minxwithin;
                }
                return coef;
            }
        }

        /// <summary>
        /// Scales a data value into drawing units as x times 1000 over ImageWidth, so with
        /// ImageWidth 50, x = 5 becomes 100.
        /// </summary>
        public double ConvertX(double x)
        {
            return x * _imageSize.Width / ImageWidth;
        }

        public double UnConvertX(double x)
        {
            // Inverse of ConvertX; 0 maps straight back to 0 on both scale types.
            if (x == 0) return 0;
            if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear)
            {
                // The number of rounding digits is taken from the text of the step after the
                // culture's decimal separator. For example,
                // "0,25" gives ",25", which rounds to 3 digits.
                string st = this.GraphItem.StepX.ToString();
                int index = st.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, StringComparison.Ordinal);
                string cut = index == -1 ? string.Empty : st.Substring(index);
                return Math.Round(x * this.ImageWidth / _imageSize.Width, cut.Length);
            }
            else
            {
                // On a log scale the drawing value is log10 of the scaled data, so it is raised as
                // a power of 10 and divided by LogCoefX.
                return Math.Pow(10, x * this.ImageWidth / _imageSize.Width) / LogCoefX;
            }
        }

        public double ConvertY(double y)
        {
            return y * _imageSize.Height / ImageHeight;
        }

        public double UnConvertY(double y)
        {
            if (y == 0) return 0;
            if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear)
            {
                string st = this.GraphItem.StepY.ToString();
                int index = st.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, StringComparison.Ordinal);
                string cut = index == -1 ? string.Empty : st.Substring(index);

                return Math.Round(y * this.ImageHeight / _imageSize.Height, cut.Length);
            }
            else
            {
                return Math.Pow(10, y * this.ImageHeight / _imageSize.Height) / LogCoefY;
            }
        }


        /// <summary>
        /// Built fresh on each access from the item's children. On a log axis, negative values are
        /// dropped and zero stays 0 rather than becoming log10(0). Values are then converted and Y
        /// is negated for screen direction, and a point equal to the previous one is skipped, so
        /// the count can be lower than the item's point count.
        /// </summary>
        public List<Point> Points
        {
            get
            {
                List<Point> result = new List<Point>();
                double coefX = this.LogCoefX, coefY = this.LogCoefY;
                foreach (GraphPointItem p in this.GraphItem.GetChildren<GraphPointItem>())
                {
                    Point point = new Point(p.X, p.Y);
                    if (this.GraphItem.ScaleTypeX == ScaleTypes.Logarithmic)
                    {
                        if (point.X < 0) continue;
                        point.X = point.X == 0 ? 0 : Math.Log10(Math.Abs(point.X * coefX));
                    }
                    if (this.GraphItem.ScaleTypeY == ScaleTypes.Logarithmic)
                    {
                        if (point.Y < 0) continue;
                        point.Y = point.Y == 0 ? 0 : Math.Log10(Math.Abs(point.Y * coefY));
                    }
                    point.X = this.ConvertX(point.X);
                    point.Y = this.ConvertY(point.Y);
                    point.Y = -point.Y;
                    if (result.Count == 0 || result[result.Count - 1] != point)
                        result.Add(point);
                }
                return result;
            }
        }

        /// <summary>
        /// Data extent on Y that ConvertY divides by. The minimum search starts at GraphItem.MaxY
        /// and the maximum at GraphItem.MinY; on a log X axis only points with positive X count,
        /// and on a log Y axis only positive Y can set the minimum. The span is widened by FieldY
        /// percent at both ends, so a span of 10 with FieldY 10 gives 12. A zero span gives 1 to
        /// avoid dividing by zero, and a log scale takes log10 of the span times LogCoefY.
        /// </summary>
        private double ImageHeight
        {
            get
            {
                double height;
                if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear)
                {
                    var pntsY = this.GraphItem.GetChildren<GraphPointItem>();
                    double min = this.GraphItem.MaxY;
                    foreach (GraphPointItem p in pntsY)
                    {
                        if (p.Y < min)
                        {
                            if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear || p.X > 0)
                            {
                                min = p.Y;
                            }
                        }
                    }
                    double max = this.GraphItem.MinY;
                    foreach (GraphPointItem p in pntsY)
                    {
                        if (p.Y > max)
                        {
                            if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear || p.X > 0)
                            {
                                max = p.Y;
                            }
                        }
                    }
                    height = max - min;
                }
                else
                {
                    var pntsY = this.GraphItem.GetChildren<GraphPointItem>();
                    double min = this.GraphItem.MaxY;
                    foreach (GraphPointItem p in pntsY)
                    {
                        if (p.Y > 0 && p.Y < min)
                        {
                            if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear || p.X > 0)
                            {
                                min = p.Y;
                            }
                        }
                    }
                    double max = this.GraphItem.MinY;
                    foreach (GraphPointItem p in pntsY)
                    {
                        if (p.Y > max)
                        {
                            if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear || p.X > 0)
                            {
                                max = p.Y;
                            }
                        }
                    }
                    height = max - min;
                }
                height = height * (1 + this.GraphItem.FieldY / 100 * 2);
                if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear)
                {
                    if (height != 0)
                        return Math.Abs(height);
                    else
                        return 1;
                }
                else
                {
                    if (height != 0)
                        return Math.Log10(Math.Abs(height * LogCoefY));
                    else
                        return 1;
                }
            }
        }

        /// <summary>
        /// Mirrors ImageHeight for X using FieldX and LogCoefX; on a log scale only a positive
        /// width is logged, otherwise 1 is returned.
        /// </summary>
        private double ImageWidth
        {
            get
            {
                double width;
                if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear)
                {
                    var pntsX = this.GraphItem.GetChildren<GraphPointItem>();
                    double min = this.GraphItem.MaxX;
                    foreach (GraphPointItem p in pntsX)
                    {
                        if (p.X < min)
                        {
                            if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear || p.Y > 0)
                            {
                                min = p.X;
                            }
                        }
                    }
                    double max = this.GraphItem.MinX;
                    foreach (GraphPointItem p in pntsX)
                    {
                        if (p.X > max)
                        {
                            if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear || p.Y > 0)
                            {
                                max = p.X;
                            }
                        }
                    }
                    width = max - min;
                }
                else
                {
                    var pntsX = this.GraphItem.GetChildren<GraphPointItem>();
                    double min = this.GraphItem.MaxX;
                    foreach (GraphPointItem p in pntsX)
                    {
                        if (p.X > 0 && p.X < min)
                        {
                            if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear || p.Y > 0)
                            {
                                min = p.X;
                            }
                        }
                    }
                    double max = this.GraphItem.MinX;
                    foreach (GraphPointItem p in pntsX)
                    {
                        if (p.X > max)
                        {
                            if (this.GraphItem.ScaleTypeY == ScaleTypes.Linear || p.Y > 0)
                            {
                                max = p.X;
                            }
                        }
                    }
                    width = max - min;
                }
                width = width * (1 + this.GraphItem.FieldX / 100 * 2);
                if (this.GraphItem.ScaleTypeX == ScaleTypes.Linear)
                {
                    if (width != 0)
                        return Math.Abs(width);
                    else
                        return 1;
                }
                else
                {
                    if (width > 0)
                        return Math.Log10(Math.Abs(width * LogCoefX));
                    else
                        return 1;

                }
            }
        }

        public double TextSizeAxis { get { return this.GraphItem.TextSizeAxis; } }
        public double TextSizeName { get { return this.GraphItem.TextSizeName; } }

        public void CreateGraph()
        {
            Graph newGraph = new Graph(this);
            this.GraphObjects.Add(newGraph);
        }

        public void CreateAxis()
        {
            GraphAxis newAxis = new GraphAxis(this);
            this.GraphObjects.Add(newAxis);
        }

        public void CreateGrid()
        {
            Grid newGrid = new Grid(this);
            this.GraphObjects.Add(newGrid);
        }

        public void CreateBackGround()
        {
            GraphBackGround newBackGround = new GraphBackGround(this);
            this.GraphObjects.Add(newBackGround);
        }

        /// <summary>
        /// With fewer than two distinct points nothing is drawn and the Image holds an empty
        /// DrawingGroup. Otherwise every layer draws into one DrawingContext, which the using block
        /// closes before the image is built.
        /// </summary>
        public Image Draw()
        {
            DrawingGroup dg = new DrawingGroup();
            if (this.Points.Count > 1)
            {
                using (DrawingContext dc = dg.Open())
                {
                    foreach (GraphObject go in this.GraphObjects)
                        go.Draw(dc);
                }
            }
            return new Image() { Source = new DrawingImage(dg) };
        }
    }
}
