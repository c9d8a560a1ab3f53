/*
 * Draws one or more X/Y data series on a WinForms control, with padded axes, arrowheads, axis
 * titles, optional point markers and dashed projection lines. Callers pass series through
 * SetPoints or SetGraphList, which turn each one into a float point array sorted by X, store it in
 * _listGraphPointSet and request a repaint. On each paint, CalculateGraphScope finds the largest
 * mapped X, the largest Y and the origin. GetPointLocationOnControl then maps every data point to
 * pixels from those values. A series with no line style of its own takes the control's GraphStyle
 * at paint time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
    public class GraphControl : UserControl
    {
        /// <summary>
        /// Selects how GetCurrentValueX maps data X before scaling; setting it through xAxisType
        /// repaints at once.
        /// </summary>
        private GraphType _xAxisType;
        private GraphTypeRepresentation _graphType;
        /// <summary>
        /// Padding order is left, top, right, bottom: the origin sits 30 px from the left and 30 px
        /// above the bottom, the X axis ends 20 px from the right and the Y axis ends 10 px from
        /// the top.
        /// </summary>
        private readonly Padding _padding = new Padding(30, 10, 20, 30);
        
        private Color textColor;
        private Color axesColor;
        private Color _graphColor;

        /// <summary>
        /// Pixel position of the axes origin, recomputed by CalculateGraphScope on every paint; the
        /// dashed projection lines run to its X and Y.
        /// </summary>
        private PointF _homePoint = new PointF();
        /// <summary>
        /// Largest mapped X and largest Y over all series in data units; these values land at the
        /// far end of the drawable width and height. SetGraphList zeros it and CalculateGraphScope
        /// recomputes it.
        /// </summary>
        private PointF _graphicScale = new PointF(10, 10);
        private int _pointAxesCountX = 10;
        /// <summary>
        /// Series in paint form, kept in the order given, so later series are painted over earlier
        /// ones.
        /// </summary>
        private List<FloatGraphPointSet> _listGraphPointSet = new List<FloatGraphPointSet>();
        private int _pointAxesCountY = 10;
        private int _pointSize = 5;
        private string _xTitle = "Подпись к оси X";
        private string _yTitle = "Подпись к оси Y";
        private bool _ShowPoints = true;
        private bool _showProjectionXAxes = true;
        private bool _showProjectionYAxes = true;

        public GraphControl()
        {
            // A series built through SetPoints takes the line style and graph color held at the
            // moment of that call.
            _graphType = GraphTypeRepresentation.Line;
            textColor = Color.Blue;
            axesColor = Color.Red;
            _graphColor = Color.Green;
            this.BackColor = Color.Yellow;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GraphControl
            // 
            this.DoubleBuffered = true;
            this.Name = "GraphControl";
            this.ResumeLayout(false);
        }

        /************************************************************************/
        /* Тип шкалы оси X                                                      */
        /************************************************************************/
        public GraphType xAxisType
        {
            set
            {
                // The mapping changes both the scale and every point position, so a repaint is
                // requested here; the other property setters only store their value, which shows
                // on the next paint.
                _xAxisType = value;
                Invalidate();
            }
            get { return _xAxisType; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // DoubleBuffered makes painting go to an off-screen buffer first, so drawing the axes,
            // series and axes again does not flicker on screen.
            this.DoubleBuffered = true;
            base.OnLoad(e);
        }

        /************************************************************************/
        /* Выставляем кол-во точек вспомгательной сетки                         */
        /************************************************************************/
        public int PointAxesCountX
        {
            get { return _pointAxesCountX; }
            set {_pointAxesCountX = value;}
        }

        public int PointAxesCountY
        {
            get { return _pointAxesCountY; }
            set { _pointAxesCountY = value; }
            
        }

        /************************************************************************/
        /* Выставляем размер точек на вспомагательной сетке                     */
        /************************************************************************/
        public int PointSize
        {
            get { return _pointSize;}
            set { _pointSize = value; }
        }
 

        /************************************************************************/
        /* Выставляем массивы точек для графика - для случая одного графика     */
        /************************************************************************/

        /// <param name="xArr">Список значений X.</param>
        /// <param name="yArr">Список значений Y.</param>
        public void SetPoints(List<double> xArr, List<double> yArr)
        {
            // Wraps the two lists in a single series with the control's current color and style
            // and sends it down the same path as a list of series.
            var grap = new GraphPointSet(xArr, yArr, _graphColor, _graphType);
            var graphs = new List<GraphPointSet>();
            graphs.Add(grap);
            SetGraphList(graphs);
        }

        public void SetGraphList(List<GraphPointSet> listGraphPointSet)
        {
            // Old series are dropped first, so a null argument leaves the control with no series;
            // that early return does not request a repaint.
            _listGraphPointSet.Clear();
            _graphicScale.X = 0;
            _graphicScale.Y = 0;
            if (listGraphPointSet == null) return;
            foreach (GraphPointSet graph in listGraphPointSet)
            {
                // Conversion copies the values, so later changes to the caller's lists or AddPoint
                // calls do not show until SetGraphList runs again. If a mismatched series throws,
                // the series converted before it stay in the list.
                _listGraphPointSet.Add(GetInnerGraphPointSet(graph));
            }
            Invalidate();
        }


        private FloatGraphPointSet GetInnerGraphPointSet(GraphPointSet graph)
        {
            var res = new FloatGraphPointSet();
            // X and Y lists must pair up one to one; otherwise a plain Exception is thrown before
            // any point is built.
            if (graph.xList.Count != graph.yList.Count)
            {
                throw new Exception("Размеры заданных массивов не совпадают!");
            }
            List<PointF> points = new List<PointF>();

            for (var i = 0; i < graph.xList.Count; i++)
            {
                // Doubles are narrowed to float for GDI+, so very large or very precise values
                // lose digits.
                points.Add(new PointF((float) graph.xList[i], (float) graph.yList[i]));
            }

            // Sorting by X makes DrawLines and DrawCurve run left to right instead of in input
            // order. Points with equal X keep no guaranteed relative order, because List.Sort is
            // not stable.
            points.Sort(PointComparer);
            res.pointArr = points.ToArray();
            res.GraphColor = graph.GraphColor;
            // A None style is not copied, so the inner set stays unset and DrawGraph falls back to
            // the control's GraphStyle.
            if (graph.GraphType != GraphTypeRepresentation.None)
                res.GraphType = graph.GraphType;
            return res;
        }

        /************************************************************************/
        /*   Рассчитываем точки для вспомогательной штихованой сетки            */
        /************************************************************************/
        private void CalculateAxesPoint()
        {
            //distance between main points

            int xCount = GetCountFiguresOfNumber(_graphicScale.X);
            int yCount = GetCountFiguresOfNumber(_graphicScale.Y);

            if (yCount > 1)
            {
                var tmp = Math.Pow(10, yCount - 2);
                // For a Y scale of 3456, yCount is 4 and tmp is 100. 3456 / 100 is 34.56, modulo
                // 10 gives 4.56, and the cast yields 4, the second digit from the left.
                var number4category = (int)(((int)_graphicScale.Y / tmp) % 10);
                if (number4category <= 5)
                {
                    //distance between axes point in one category
                    var category3 = (_graphicScale.Y / Math.Pow(10, yCount - 1));
                    // With yCount 4 these are 1000 and 100, the place values of the first two
                    // digits, and category3 is 3.456.
                    var category2 = Math.Pow(10, yCount - 1);
                    var category1 = Math.Pow(10, yCount - 2);
                }
            }

            // Grid spacing in data units: a scale of 50 over 10 marks gives 5.
            var distanceBetweenPointsOnAxesX = _graphicScale.X / _pointAxesCountX;
            var distanceBetweenPointsOnAxesY = _graphicScale.Y / _pointAxesCountY;
        }

        
       
       

        private int GetCountFiguresOfNumber(double number)
        {
            int digitCount = 0;
            int integerPart = (int) number;
            // Counts decimal digits of the integer part: 345.7 gives 3, 0 gives 1 because the
            // do-while body runs once, and -42 gives 2 because integer division truncates toward
            // zero.
            do
            {
                digitCount++;
                integerPart = integerPart / 10;
            } while (integerPart != 0);
            return digitCount;
        }

        /************************************************************************/
        /* Свойства которые определяет миниПБД                                  */
        /************************************************************************/

        public Color TextColor
        {
            get { return textColor;}
            set { textColor = value;}
        }

        public Color AxesColor
        {
            get { return axesColor; }
            set { axesColor = value; }
        }

        public Color GraphColor
        {
            get { return _graphColor; }
            set { _graphColor = value; }
        }

        public string TitleXAxis
        {
            get { return _xTitle; }
            set { _xTitle = value; }
        }

        public string TitleYAxis
        {
            get { return _yTitle; }
            set { _yTitle = value; }
        }

        public bool ShowPointsOnGraph
        {
            get { return _ShowPoints; }
            set { _ShowPoints = value; }
        }

        public bool ShowProjectionXAxes
        {
            get { return _showProjectionXAxes; }
            set { _showProjectionXAxes = value; }
        }

        public bool ShowProjectionYAxes
        {
            get { return _showProjectionYAxes; }
            set { _showProjectionYAxes = value; }
        }

        public GraphTypeRepresentation GraphStyle
        {
            // Default style for series whose own style is None; DrawGraph reads it for each such
            // series on every paint.
            get { return _graphType; }
            set { _graphType = value; }
        }
        #region Рисуем оси
        /************************************************************************/
        /*  Начертаем основные оси                                              */
        /************************************************************************/
        private void DrawAxes(Graphics g)
        {
            // Uses the client area starting at the control's own origin.
            RectangleF rect = new RectangleF(0, 0, Width, Height);

            Brush brush = new SolidBrush(textColor);
            // p1 is the origin corner of the padded area, the same point CalculateGraphScope
            // stores in _homePoint.
            PointF p1 = new PointF(rect.Left + _padding.Left, rect.Bottom - _padding.Bottom);
            Font fnt = new Font(Font.FontFamily, Font.Size);

            // The origin label sits 10 px left of and 6 px below the corner.
            g.DrawString("O", fnt, brush, p1.X - 10, p1.Y + 6);
            PointF p2 = new PointF(rect.Right - _padding.Right, p1.Y);
            // The Y axis rises straight up from the origin to the top margin.
            PointF p3 = new PointF(p1.X, _padding.Top);
            Pen pen = new Pen(axesColor);

            g.DrawLine(pen, p1, p2);
            g.DrawLine(pen, p1, p3);

            DrawArrows(g, pen, p2, p3);

            //Подпись к осям
            var middleX = rect.Right/2;
            PointF ext = new PointF();
            // X title is centered on half of rect.Right, which equals the control width.
            ext.X = middleX - g.MeasureString(TitleXAxis, Font).Width/2;

            // The X title sits 15 px below the X axis, inside the 30 px bottom margin.
            g.DrawString(TitleXAxis, fnt, brush, ext.X, p1.Y + 15);

            var tmpFormat = new StringFormat();
            // DirectionVertical makes the Y title run top to bottom.
            tmpFormat.FormatFlags = StringFormatFlags.DirectionVertical;

            var middleY = rect.Height/2;
            ext.Y = middleY - g.MeasureString(TitleYAxis, Font).Height/2;
            // Drawn at x = 10, inside the 30 px left margin.
            g.DrawString(TitleYAxis, fnt, brush, _padding.Left - 20, ext.Y, tmpFormat);
            
            //Пора убивать кисти и перья
            fnt.Dispose();
            brush.Dispose();
            pen.Dispose();
        }

        /************************************************************************/
        /* Начертаем стрелки                                                    */
        /************************************************************************/
        private void DrawArrows(Graphics g, Pen pen, PointF xAxes, PointF yAxes)
        {
            // Each arrowhead is two 5 px diagonal strokes back from the axis end. For the X axis
            // they go to the left, so it points right; for the Y axis they go downward, so it
            // points up.
            float sizeOfArrow = 5;
            g.DrawLine(pen, xAxes.X, xAxes.Y, xAxes.X - sizeOfArrow, xAxes.Y + sizeOfArrow);
            g.DrawLine(pen, xAxes.X, xAxes.Y, xAxes.X - sizeOfArrow, xAxes.Y - sizeOfArrow);

            g.DrawLine(pen, yAxes.X, yAxes.Y, yAxes.X + sizeOfArrow, yAxes.Y + sizeOfArrow);
            g.DrawLine(pen, yAxes.X, yAxes.Y, yAxes.X - sizeOfArrow, yAxes.Y + sizeOfArrow);
        }
        #endregion

        #region Рисуем графики
        /************************************************************************/
        /* Начертаем графики                                                    */
        /************************************************************************/
        private void DrawGraph(Graphics g)
        {
            // With no series, only the axes already drawn by OnPaint remain.
            if(_listGraphPointSet.Count==0) return;

            foreach (var graph in _listGraphPointSet)
            {
                var graphPen = new Pen(graph.GraphColor);
                //контейнер для хранения координат, приобразованных из экранных
                PointF[] pointArrOnScreen = new PointF[graph.pointArr.Length];

                for (int i = 0; i < graph.pointArr.Length; i++)
                {
                    // Every point is converted before any drawing, so markers, projections and the
                    // series line all share the same pixel positions.
                    pointArrOnScreen[i] = GetPointLocationOnControl(graph.pointArr[i]);
                }

                if (ShowPointsOnGraph)
                {
                    DrawPoints(g, pointArrOnScreen, graphPen.Color);
                }
                // Projections are drawn before the series line, so the line paints over them.
                DrawProjectionLines(g, graphPen, pointArrOnScreen);

                // DrawLines and DrawCurve need at least two points, so a one-point series shows
                // only its marker and projections.
                if (graph.pointArr.Length > 1)
                {
                    var graphType = graph.GraphType;
                    // The current smoothing mode is saved here and restored after the series, so
                    // antialiasing applies only to the series line.
                    var bs = g.SmoothingMode;
                    g.SmoothingMode = SmoothingMode.HighQuality;

                    // A series without its own style uses the control's GraphStyle; if that is
                    // also None, the last branch draws straight segments.
                    if (graphType == GraphTypeRepresentation.None)
                    {
                        graphType = _graphType;
                    }
                    if (graphType == GraphTypeRepresentation.Curve)
                    {
                        // DrawCurve draws a cardinal spline through the points, which can bend
                        // above or below the data between points.
                        g.DrawCurve(graphPen, pointArrOnScreen);
                    }
                    else if (graphType == GraphTypeRepresentation.Line)
                    {
                        g.DrawLines(graphPen, pointArrOnScreen);
                    }
                    else if (graphType == GraphTypeRepresentation.None)
                    {
                        g.DrawLines(graphPen, pointArrOnScreen);
                    }
                    g.SmoothingMode = bs;
                    graphPen.Dispose();
                }
            }
        }
        /************************************************************************/
        /* Проекции линий на ось x и у                                          */
        /************************************************************************/
        private void DrawProjectionLines(Graphics g, Pen p, PointF[] pointArr)
        {
            // Alpha 50 of 255 gives a faint version of the series color. The dash pattern of 2 on
            // and 4 off is in multiples of the pen width, which is 1 here.
            Brush brush = new SolidBrush(Color.FromArgb(50, p.Color));
            Pen pen = new Pen(brush);
            pen.DashPattern = new[] {2f, 4f};
            
            for (int i = 0; i < pointArr.Length; i++)
            {
                if (ShowProjectionXAxes)
                {
                    // Vertical line from the point to the X axis at the origin's Y.
                    g.DrawLine(pen, pointArr[i].X, pointArr[i].Y, pointArr[i].X, _homePoint.Y);
                }
                if (ShowProjectionYAxes)
                {
                    // Horizontal line from the point to the Y axis at the origin's X.
                    g.DrawLine(pen, pointArr[i].X, pointArr[i].Y, _homePoint.X, pointArr[i].Y);
                }
            }

            brush.Dispose();
            pen.Dispose();
        }

        /************************************************************************/
        /* Начертаем точки на координатной системе                              */
        /************************************************************************/
        private void DrawPoints(Graphics g, PointF[] pointArr, Color color)
        {
            // Offsetting by half the size centers each marker on its point: with size 5, the
            // marker spans 2.5 px to either side.
            var tmp = _pointSize/2f;
            Brush brush = new SolidBrush(color);

            for (int i = 0; i < pointArr.Length; i++)
            {
                g.FillEllipse(brush, pointArr[i].X - tmp, pointArr[i].Y - tmp, _pointSize, _pointSize);
            }
        }

        /************************************************************************/
        /* Получим местоположение точки на экране                               */
        /************************************************************************/
        private PointF GetPointLocationOnControl(PointF point)
        {
            PointF res = new PointF();
            var pointX = (float)GetCurrentValueX(point.X);
            // A mapped X that is infinite or NaN cannot be scaled, so the point is placed at the
            // origin corner instead.
            if (pointX == float.NegativeInfinity || pointX == float.PositiveInfinity || float.IsNaN(pointX))
            {
                var padding = _padding;
                return new PointF(padding.Left, Size.Height - _padding.Bottom);
            }
            // The usable span is the padded area minus a further 10 px, so the largest value stops
            // 10 px short of the axis end and its arrow.
            float widthOfGraphScope = Width - _padding.Left - _padding.Right -10 ;
            float heightOfGraphScope = Height - _padding.Top - _padding.Bottom -10;

            // Width 460 gives a span of 460 - 30 - 20 - 10 = 400; with a scale X of 10 and a
            // mapped X of 5, the pixel X is 30 + 5 / 10 * 400 = 230.
            res.X = _homePoint.X + pointX/_graphicScale.X*widthOfGraphScope;
            // Screen Y grows downward, so the data Y is subtracted from the origin: Height 250
            // gives a span of 200 and an origin Y of 220, and Y 5 on a scale of 10 lands at 220 -
            // 100 = 120. Y gets no axis mapping.
            res.Y = (_homePoint.Y - point.Y/_graphicScale.Y*heightOfGraphScope);
            return res;
        }

        /************************************************************************/
        /* Рассчитываем объем из координат(представить в виде тетрадного листа) */
        /************************************************************************/
        private void CalculateGraphScope()
        {
            // Both maxima start at 0, so negative values never set the scale. Data with no
            // positive mapped X or no positive Y leaves a zero scale, and OnPaint then draws only
            // the axes. Negative points map left of or below the origin.
            double maxX = 0;
            double maxY = 0;
            double currentValue = 0;
            if (_listGraphPointSet.Count != 0)
            {
                foreach (var graph in _listGraphPointSet)
                {
                    for (int i = 0; i < graph.pointArr.Length; i++)
                    {
                        // X is measured after the axis mapping, so the scale matches the values
                        // that GetPointLocationOnControl divides.
                        currentValue = GetCurrentValueX(graph.pointArr[i].X);
                        if (maxX < currentValue)
                            maxX = currentValue;
                        if (maxY < graph.pointArr[i].Y)
                            maxY = graph.pointArr[i].Y;
                    }
                }
            }

            _graphicScale.X = (float) maxX;
            _graphicScale.Y = (float) maxY;
            _homePoint.X = _padding.Left;
            // The origin is taken from the current Height on each paint, so a new size moves it at
            // the next repaint.
            _homePoint.Y = Height - _padding.Bottom;
        }
        #endregion

        /************************************************************************/
        /* Слот рисующий графики на экране                                      */
        /************************************************************************/
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Scale and origin are refreshed first, because both drawing steps read them.
            CalculateGraphScope();
            DrawAxes(pe.Graphics);

            //Рисуем график только если у нас не нулевые значения по осям
            if(_graphicScale.X <=0 || _graphicScale.Y <= 0)return;
            DrawGraph(pe.Graphics);
            // The axes are drawn again after the series, so they show above any lines or
            // projections that cross them.
            DrawAxes(pe.Graphics);
        }

        /************************************************************************/
        private double GetCurrentValueX(double value)
        {
            // Any value outside the three listed cases falls through and maps to 0.
            double res = 0;
            switch (_xAxisType)
            {
                case GraphType.Normal:
                    res = value;
                    break;
                case GraphType.Lg:
                    // Values up to 1 pass through unchanged, so Log10 never sees zero or a
                    // negative number. Above 1 the result is 1 + log10(value): 10 maps to 2 and
                    // 1000 maps to 4, and the mapping meets the pass-through values at 1.
                    if (value <= 1)
                      return  res = value;
                    res = 1 + Math.Log10(value);
                    break;
                case GraphType.Ln:
                    // Values up to e pass through unchanged. Above e the result is e + ln(value):
                    // e squared, about 7.39, maps to about 4.72.
                    if (value <= Math.E)
                        return value;
                    res = Math.E + Math.Log(value);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Orders points by ascending X only; Y is ignored, so points with equal X compare as 0.
        /// </summary>
        private int PointComparer(PointF p1, PointF p2)
        {
            if (p1.X > p2.X)
                return 1;
            if (p1.X < p2.X)
                return -1;
            return 0;
        }

        /// <summary>
        /// X axis scale used by GetCurrentValueX: linear, base-10 log or natural log.
        /// </summary>
        public enum GraphType
        {
            Normal,
            Lg,
            Ln
        }
        /************************************************************************/
        /*  тип графика                                                         */
        /************************************************************************/
        public enum GraphTypeRepresentation
        {
            /// <summary>
            /// None marks a series with no style of its own, which then takes the control's
            /// GraphStyle.
            /// </summary>
            None,
            Line, //линия
            Curve//кривая
        } 
        /************************************************************************/
        /* Структура данных описывающая график                                  */
        /************************************************************************/
        public class GraphPointSet
        {
            /// <summary>
            /// Координата Х точки
            /// </summary>
            private List<double> _xList = new List<double>();

            /// <summary>
            /// Координата Y точки
            /// </summary>
            private List<double> _yList = new List<double>();

            /// <summary>
            /// Stays black unless the four-argument constructor or a caller sets it.
            /// </summary>
            public Color GraphColor = Color.Black;

            private GraphTypeRepresentation _graphType;
            /// <summary>
            /// Records whether GraphType was assigned; until then the getter returns None.
            /// </summary>
            private bool _isTypeSetUp;
        
           public GraphPointSet()
           {

           }

           public GraphPointSet(List<double>xList,List<double>yList, Color color,GraphTypeRepresentation graphType)
           {
               // The caller's list objects are stored, not copied, so AddPoint and outside changes
               // act on the same lists.
               _xList = xList;
               _yList = yList;
               GraphColor = color;
               GraphType = graphType;
           }
            /// <summary>
            /// Appends to both lists together, keeping them the same length as
            /// GetInnerGraphPointSet requires.
            /// </summary>
            public void AddPoint(double x, double y)
            {
                xList.Add(x);
                yList.Add(y);
            }

            public List<double> xList
            {
                get { return _xList; }
            }

            public List<double> yList
            {
                get { return _yList; }
            }

             public GraphTypeRepresentation GraphType
             {
                 set
                 {
                     _isTypeSetUp = true;
                     _graphType = value;
                 }
                 get
                 {
                     if (_isTypeSetUp)
                     {
                         return _graphType;
                     }
                     else
                        return  GraphTypeRepresentation.None;
                 }
             }
        }
        /// <summary>
        /// Paint-side form of a series: float points sorted by X, with the same assigned-or-None
        /// style rule as GraphPointSet.
        /// </summary>
        private class FloatGraphPointSet
        {
            /// <summary>
            /// Filled by GetInnerGraphPointSet; CalculateGraphScope and DrawGraph read it.
            /// </summary>
            public PointF[] pointArr;
            public Color GraphColor = Color.Black;
            private GraphTypeRepresentation _graphType;
            private bool _isTypeSetUp;

            public GraphTypeRepresentation GraphType
            {
                set
                {
                    _isTypeSetUp = true;
                    _graphType = value;
                }
                get
                {
                    if (_isTypeSetUp)
                    {
                        return _graphType;
                    }
                    else
                        return GraphTypeRepresentation.None;
                }
            }
        }
    }
}
