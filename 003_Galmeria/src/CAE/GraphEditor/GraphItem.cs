/*
 * Models one editable graph as a tree item whose children are GraphPointItem points, plus the
 * axis, grid, caption and line settings shown in the property grid. Almost every setter stores its
 * value and raises GraphChange so subscribers can redraw. CreateImage asks the GraphContainer
 * built in the constructor to draw, then copies the result into the single Image exposed as
 * GraphImage. SortChildren rebuilds the child list in sorted order between BeginSorting and
 * EndSorting. GetValueByAnotherValue reads one coordinate from the other by linear interpolation:
 * over the raw points, or, when IsInterpolate is set, over the spline cached by CreateSplineLine,
 * which must have run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.CAE.GraphEditor
{
    /// <summary>
    /// Properties marked ItemPropertySerializable are stored with the item. MinX, MinY, MaxX and
    /// MaxY carry no such mark and are worked out from the children each time they are read.
    /// </summary>
    [ItemSerializable]
    public class GraphItem:ItemComposite
    {
        /// <summary>
        /// Returns the same Image instance for the item's whole lifetime. CreateImage only swaps
        /// its Source, so a control showing it updates without being rebound.
        /// </summary>
        public Image GraphImage
        {
            get { return _graphImage; }
        }

        private Image _graphImage = new Image();

        /// <summary>
        /// The tree label is the graph name, which is why the Name setter calls OnTextChanged.
        /// </summary>
        public override string Text
        {
            get { return Name; }
        }

        public override Enum Image
        {
            get { return Images.graf; }
        }

        /// <summary>
        /// Chooses which pair of axis-name properties the grid shows. The DynamicPropertyFilter
        /// attributes below pick NameX and NameY when it is False, and the read-only NameXReadOnly
        /// and NameYReadOnly when it is True.
        /// </summary>
        [Property(Text = "IsAxisPropReadOnly",Visible = false)]
        public bool IsAxisPropReadOnly { get; set; }

        private string _nameX = "X";
        [Property(Text = "Ось абсцисс (X)", Category = "1. Свойства осей")]
        [PropertyOrder(0)]
        [ItemPropertySerializable]
        [DynamicPropertyFilter("IsAxisPropReadOnly", "False")]
        public string NameX
        {
            get { return _nameX; }
            // The name is stored before the loop, so anything the points re-read while being
            // refreshed sees the new value. GraphChange is raised only after every point has been
            // refreshed.
            set
            {
                _nameX = value;
                foreach (GraphPointItem graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItem.Text = graphPointItem.Text; //обновить значения в колонке имен
                }
                OnGraphChange(EventArgs.Empty);
            }
        }

        private string _nameY = "Y";
        [Property(Text = "Ось ординат (Y)", Category = "1. Свойства осей")]
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [DynamicPropertyFilter("IsAxisPropReadOnly", "False")]
        public string NameY
        {
            get { return _nameY; }
            // Same order as NameX: store the value, refresh every point, then raise GraphChange.
            set
            {
                _nameY = value;
                foreach (GraphPointItem graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItem.Text = graphPointItem.Text; //обновить значения в колонке имен
                }
                OnGraphChange(EventArgs.Empty);
            }
        }

        private string _nameXReadOnly = "X";
        [PropertyOrder(0)]
        [DynamicPropertyFilter("IsAxisPropReadOnly", "True")]
        [Property(Text = "Ось абсцисс (X)", Category = "1. Свойства осей",ReadOnly = true)]
        [ItemPropertySerializable]
        public string NameXReadOnly
        {
            get { return _nameXReadOnly; }
            // Unlike NameX, this setter refreshes the points but raises no GraphChange, so the
            // drawing is not asked to update when it changes.
            set
            {
                _nameXReadOnly = value;
                foreach (GraphPointItem graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItem.Text = graphPointItem.Text; //обновить значения в колонке имен
                }
            }
        }

        private string _nameYReadOnly = "Y";
        [ItemPropertySerializable]
        [DynamicPropertyFilter("IsAxisPropReadOnly", "True")]
        [PropertyOrder(1)]
        [Property(Text = "Ось ординат (Y)", Category = "1. Свойства осей",ReadOnly = true)]
        public string NameYReadOnly
        {
            get { return _nameYReadOnly; }
            set
            {
                // Like NameXReadOnly, this refreshes the points without raising GraphChange.
                _nameYReadOnly = value;
                foreach (GraphPointItem graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItem.Text = graphPointItem.Text; //обновить значения в колонке имен
                }
            }
        }


        private double _textSizeAxis = 100;
        [Property(Text = "Размер подписей осей", Category = "1. Свойства осей")]
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        public double TextSizeAxis
        {
            get { return _textSizeAxis; }
            // Zero or negative sizes are dropped silently. The old value stays and no event is
            // raised; for example, setting -5 leaves the default 100 in place.
            set
            {
                if(value<=0) return;
                _textSizeAxis = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _stepX = 10;
        [PropertyOrder(2)]
        [ItemPropertySerializable]
        [Property(Text = "Шаг решётки X", Category = "1. Свойства осей")]
        public double StepX
        {
            get { return _stepX; }
            // A grid step must be positive. A rejected value such as 0 leaves the step at its
            // previous value (10 by default) and raises no event.
            set
            {
                if (value <= 0) return;
                _stepX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _stepY = 10;
        [ItemPropertySerializable]
        [Property(Text = "Шаг решётки Y", Category = "1. Свойства осей")]
        [PropertyOrder(3)]
        public double StepY
        {
            get { return _stepY; }
            // Same positive-only rule as StepX.
            set
            {
                if(value<=0) return;
                _stepY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private CwColor _gridColor = CwColors.Gray;
        [PropertyOrder(5)]
        [ItemPropertySerializable]
        [Property(Text = "Цвет решетки", Category = "1. Свойства осей")]
        public CwColor GridColor
        {
            get { return _gridColor; }
            set
            {
                _gridColor = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _thicknessGrid = 1;
        [ItemPropertySerializable]
        [Property(Text = "Толщина сетки", Category = "1. Свойства осей")]
        [PropertyOrder(6)]
        public double ThicknessGrid
        {
            get { return _thicknessGrid; }
            // There is no range check here, unlike the step and size setters: any value, including
            // zero or a negative one, is stored and announced.
            set
            {
                _thicknessGrid = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _captionSizeGrid = 30;
        [ItemPropertySerializable]
        [PropertyOrder(7)]
        [Property(Text = "Размер подписей значений на осях", Category = "1. Свойства осей")]
        public double СaptionSizeGrid
        {
            get { return _captionSizeGrid; }
            // Same positive-only rule as TextSizeAxis; the default is 30.
            set
            {
                if(value<=0) return;
                _captionSizeGrid = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private CwColor _colorX = CwColors.Black;
        [PropertyOrder(7)]
        [ItemPropertySerializable]
        [Property(Text = "Цвет оси X", Category = "1. Свойства осей")]
        public CwColor ColorX
        {
            get { return _colorX; }
            set
            {
                _colorX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private CwColor _colorY = CwColors.Black;
        [ItemPropertySerializable]
        [PropertyOrder(8)]
        [Property(Text = "Цвет оси Y", Category = "1. Свойства осей")]
        public CwColor ColorY
        {
            get { return _colorY; }
            set
            {
                _colorY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _thicknessX = 1;
        [Property(Text = "Толщина оси X", Category = "1. Свойства осей")]
        [PropertyOrder(9)]
        [ItemPropertySerializable]
        public double ThicknessX
        {
            get { return _thicknessX; }
            set
            {
                _thicknessX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _thicknessY = 1;
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        [Property(Text = "Толщина оси Y", Category = "1. Свойства осей")]
        public double ThicknessY
        {
            get { return _thicknessY; }
            set
            {
                _thicknessY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private string _name = "X(Y)";
        [Property(Text = "Наименование", Category = "2. Свойства графика")]
        [PropertyOrder(0)]
        [ItemPropertySerializable]
        public override string Name
        {
            get { return _name; }
            // OnTextChanged lets the tree label follow, since Text returns Name. GraphChange lets
            // the drawing follow.
            set
            {
                _name = value;
                OnTextChanged();
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _textSizeName = 100;
        [Property(Text = "Размер подписи наименования", Category = "2. Свойства графика")]
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        public double TextSizeName
        {
            get { return _textSizeName; }
            set
            {
                // Same positive-only rule as the other size setters; the default is 100.
                if(value<=0) return;
                _textSizeName = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private ScaleTypes _scaleTypeX;
        [ItemPropertySerializable]
        [Property(Text = "Тип шкалы X", Category = "2. Свойства графика")]
        [PropertyOrder(1)]
        public ScaleTypes ScaleTypeX
        {
            get { return _scaleTypeX; }
            set
            {
                _scaleTypeX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private ScaleTypes _scaleTypeY;
        [PropertyOrder(2)]
        [Property(Text = "Тип шкалы Y", Category = "2. Свойства графика")]
        [ItemPropertySerializable]
        public ScaleTypes ScaleTypeY
        {
            get { return _scaleTypeY; }
            set
            {
                _scaleTypeY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private bool _isInterpolate;
        [PropertyOrder(3)]
        [ItemPropertySerializable]
        [Property(Text = "Интерполяция графика", Category = "2. Свойства графика")]
        public bool IsInterpolate
        {
            get { return _isInterpolate; }
            set
            {
                _isInterpolate = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the X of the first child instead of scanning, so it is the minimum only while the
        /// children are in ascending X order. With no children it reports 0.
        /// </summary>
        [Property(Text = "Минимальное значение X", Category = "2. Свойства графика")]
        [PropertyOrder(3)]
        public double MinX
        {
            get 
            {
                if (Children.Count == 0) return 0;
                List<GraphPointItem> children = GetChildren<GraphPointItem>();

                return children[0].X;
            }
        }

        [Property(Text = "Минимальное значение Y", Category = "2. Свойства графика")]
        [PropertyOrder(4)]
        public double MinY
        {
            // Scans every point for the smallest Y, starting from the first one, and gives 0 when
            // there are no children. For Y values 3, -1 and 7 the result is -1.
            get
            {
                if (Children.Count == 0) return 0;
                List<GraphPointItem> children = GetChildren<GraphPointItem>();
                double min = children[0].Y;
                foreach (GraphPointItem child in children)
                {
                    if (child.Y < min)
                        min = child.Y;
                }

                return min;
            }
        }

        [PropertyOrder(5)]
        [Property(Text = "Максимальное значение X", Category = "2. Свойства графика")]
        public double MaxX
        {
            // Mirror of MinX: takes the last child's X, which is the maximum only when the
            // children are in ascending X order.
            get
            {
                if (Children.Count == 0) return 0;
                List<GraphPointItem> children = GetChildren<GraphPointItem>();

                return children[children.Count - 1].X;
            }
        }

        [PropertyOrder(6)]
        [Property(Text = "Максимальное значение Y", Category = "2. Свойства графика")]
        public double MaxY
        {
            // Full scan for the largest Y, for example 7 for Y values 3, -1 and 7; 0 with no
            // children.
            get
            {
                if (Children.Count == 0) return 0;
                List<GraphPointItem> children = GetChildren<GraphPointItem>();
                double max = children[0].Y;
                double min = children[0].Y;
                foreach (GraphPointItem child in children)
                {
                    if (child.Y > max)
                        max = child.Y;
                    if (child.Y < min)
                        min = child.Y;
                }

                return max;
            }
        }
        
        private bool _xInZero;
        [Property(Text = "Выставлять X в ноль", Category = "2. Свойства графика")]
        [PropertyOrder(7)]
        [ItemPropertySerializable]
        public bool XInZero
        {
            get { return _xInZero; }
            set
            {
                _xInZero = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private bool _yInZero;
        [PropertyOrder(8)]
        [ItemPropertySerializable]
        [Property(Text = "Выставлять Y в ноль", Category = "2. Свойства графика")]
        public bool YInZero
        {
            get { return _yInZero; }
            set
            {
                _yInZero = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hidden from the property grid, but still serialized, and it still raises GraphChange
        /// when set in code. YBeginValue below behaves the same way.
        /// </summary>
        private double _xBeginValue;
        [PropertyOrder(7)]
        [Property(Text = "Начинать ось X со значения", Category = "2. Свойства графика",Visible = false)]
        [ItemPropertySerializable]
        public double XBeginValue
        {
            get { return _xBeginValue; }
            set
            {
                _xBeginValue = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _yBeginValue;
        [ItemPropertySerializable]
        [Property(Text = "Начинать ось Y со значения", Category = "2. Свойства графика",Visible = false)]
        [PropertyOrder(8)]
        public double YBeginValue
        {
            get { return _yBeginValue; }
            set
            {
                _yBeginValue = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private int _fieldY;
        [PropertyOrder(9)]
        [ItemPropertySerializable]
        [Property(Text = "Отступ от оси Y, %", Category = "2. Свойства графика")]
        public int FieldY
        {
            get { return _fieldY; }
            // Accepts 0 to 100 inclusive, matching the percent label. A value of 101 or -1 is
            // ignored and raises no event.
            set
            {
                if (value < 0 || value > 100)
                    return;
                _fieldY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private int _fieldX;
        [PropertyOrder(10)]
        [Property(Text = "Отступ от оси X, %", Category = "2. Свойства графика")]
        [ItemPropertySerializable]
        public int FieldX
        {
            get { return _fieldX; }
            // Same 0 to 100 inclusive rule as FieldY.
            set
            {
                if (value < 0 || value > 100)
                    return;
                _fieldX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private CwColor _graphColor = CwColors.Blue;
        [ItemPropertySerializable]
        [Property(Text = "Цвет графика", Category = "2. Свойства графика")]
        [PropertyOrder(11)]
        public CwColor GraphColor
        {
            get { return _graphColor; }
            set
            {
                _graphColor = value;
                OnGraphChange(EventArgs.Empty);
            }
        }
        
        private double _graphLineThickness = 1;
        [ItemPropertySerializable]
        [Property(Text = "Толщина линии графика", Category = "2. Свойства графика")]
        [PropertyOrder(12)]
        public double GraphLineThickness
        {
            get { return _graphLineThickness; }
            set
            {
                _graphLineThickness = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private CwColor _pointColor = CwColors.Black;
        [Property(Text = "Цвет точек", Category = "2. Свойства графика")]
        [PropertyOrder(12)]
        [ItemPropertySerializable]
        public CwColor PointColor
        {
            get { return _pointColor; }
            set
            {
                _pointColor = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        private double _pointThickness = 1;
        [ItemPropertySerializable]
        [PropertyOrder(13)]
        [Property(Text = "Относительная толщина точки", Category = "2. Свойства графика")]
        public double PointThickness
        {
            get { return _pointThickness; }
            set
            {
                _pointThickness = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The container is given this item when it is created, and it is the only drawer
        /// CreateImage uses.
        /// </summary>
        public GraphItem()
        {
            graphContainer = new GraphContainer(this);
        }

        /// <summary>
        /// Draws afresh on each call and copies only the Source into _graphImage, so GraphImage
        /// keeps its identity.
        /// </summary>
        public void CreateImage()
        {
            _graphImage.Source = graphContainer.Draw().Source;
        }

        private GraphContainer graphContainer;

        /// <summary>
        /// BeginSorting and EndSorting bracket SortChildren. GraphChange is raised by the setters
        /// above after they store a value, even when the value is unchanged.
        /// </summary>
        public event EventHandler EndSorting;

        public event EventHandler BeginSorting;

        public event EventHandler GraphChange;

        /// <summary>
        /// Points sampled along the spline; null until CreateSplineLine runs. Only CreateSplineLine
        /// assigns it, so it reflects the points as they were at its last call.
        /// </summary>
        private IList<GraphPointItem> _spline;


        /// <summary>
        /// Copies the delegate into a local before the null check, so a handler removed between the
        /// check and the call cannot lead to invoking null. The two sorting raisers use the same
        /// pattern.
        /// </summary>
        public void OnGraphChange(EventArgs e)
        {
            EventHandler handler = GraphChange;
            if (handler != null) handler(this, e);
        }

        public void OnBeginSorting(EventArgs e)
        {
            EventHandler handler = BeginSorting;
            if (handler != null) handler(this, e);
        }

        public void OnEndSorting(EventArgs e)
        {
            EventHandler handler = EndSorting;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Order comes from GraphPointItem's own comparison through List.Sort. Listeners see
        /// Children cleared and refilled between BeginSorting and EndSorting, so they can hold off
        /// reacting to the empty state in between.
        /// </summary>
        public void SortChildren()
        {
             OnBeginSorting(EventArgs.Empty);
            List<GraphPointItem> graphPoints = GetChildren<GraphPointItem>();
            graphPoints.Sort();
            Children.Clear();
            foreach (GraphPointItem graphPoint in graphPoints)
            {
                Children.Add(graphPoint);
            }
             OnEndSorting(EventArgs.Empty);
        }

        /// <summary>
        /// Feeds the children, in their current order, to WpfSplineCreator and keeps the returned
        /// polyline's points as new GraphPointItem objects. These are never added to Children; they
        /// only serve as the lookup table for GetValueByAnotherValue when IsInterpolate is set.
        /// </summary>
        public void CreateSplineLine()
        {
            System.Windows.Media.PointCollection pointCollection = new System.Windows.Media.PointCollection();
            List<GraphPointItem> children = GetChildren<GraphPointItem>();

            foreach (GraphPointItem child in children)
            {
                pointCollection.Add(new System.Windows.Point(child.X, child.Y));
            }

            System.Windows.Media.PolyLineSegment lineSegment = WpfSplineCreator.CreateSplineLine(pointCollection,0.35,null,false,false,1);
            _spline = new List<GraphPointItem>();
            foreach (System.Windows.Point point in lineSegment.Points)
            {
                _spline.Add(new GraphPointItem(point.X, point.Y));
            }
        }

        //возвращает ближайшее большее для у
        private double GetNearestValueOfY(IList<GraphPointItem> points, double y)
        {
            // nerByPoint tracks the point with the smallest Y still above the target. underPoint
            // is a list neighbour of it whose Y is below the target; when both neighbours qualify,
            // the next one wins over the previous one.
            GraphPointItem nerByPoint = null;
            GraphPointItem underPoint = null;
            for (int index = 0; index < points.Count; index++)
            {
                var graphPointItem = points[index];
                if(graphPointItem==null)continue;
                // An exact Y match ends the search at once and returns that point's X.
                if (graphPointItem.Y == y)
                {
                    return graphPointItem.X;
                }
                if (graphPointItem.Y > y)
                {
                    if (nerByPoint == null)
                    {
                        nerByPoint = graphPointItem;
                        if (index > 0 && points[index - 1].Y < y)
                        {
                            underPoint = points[index - 1];
                        }
                        if (index + 1 < points.Count && points[index + 1].Y < y)
                        {
                            underPoint = points[index + 1];
                        }
                        continue;
                    }
                    // Only a strictly larger Y is rejected here, so among points tied on the
                    // smallest greater Y the later one in the list wins.
                    if (!(graphPointItem.Y > nerByPoint.Y))
                    {
                        nerByPoint = graphPointItem;
                        if (index > 0 && points[index - 1].Y < y)
                        {
                            underPoint = points[index - 1];
                        }
                        if (index + 1 < points.Count && points[index + 1].Y < y)
                        {
                            underPoint = points[index + 1];
                        }
                    }
                }
            }
            // A return of -1 means no point lies above the target. With no neighbour below, the
            // upper point's X is returned as it is.
            if(nerByPoint==null)return -1;
            if (underPoint == null)
                return nerByPoint.X;
            // Linear interpolation along the segment from underPoint to nerByPoint, solved for X.
            // Example: below at (X 0, Y 0), above at (X 2, Y 4) and y = 1 give 1·2/4 + (2·0 −
            // 0·4)/(0 − 4) = 0.5.
            return  y * (nerByPoint.X - underPoint.X) / (nerByPoint.Y - underPoint.Y) + (nerByPoint.X * underPoint.Y - underPoint.X * nerByPoint.Y) / (underPoint.Y - nerByPoint.Y);
        }

        /// <summary>
        /// Same search as GetNearestValueOfY with the axes swapped. It finds the nearest point with
        /// a larger X and a list neighbour with a smaller X, and returns the Y between them; it
        /// returns -1 when no point has a larger X.
        /// </summary>
        private double GetNearestValueOfX(IList<GraphPointItem> points, double x)
        {
            GraphPointItem nerByPoint = null;
            GraphPointItem underPoint = null;
            for (int index = 0; index < points.Count; index++)
            {
                var graphPointItem = points[index];
                if (graphPointItem == null) continue;
                if (graphPointItem.X == x)
                {
                    return graphPointItem.Y;
                }
                if (graphPointItem.X > x)
                {
                    if (nerByPoint == null)
                    {
                        nerByPoint = graphPointItem;
                        if (index > 0 && points[index - 1].X < x)
                        {
                            underPoint = points[index - 1];
                        }
                        if (index + 1 < points.Count && points[index + 1].X < x)
                        {
                            underPoint = points[index + 1];
                        }
                        continue;
                    }
                    if (!(graphPointItem.X > nerByPoint.X))
                    {
                        nerByPoint = graphPointItem;
                        if (index > 0 && points[index - 1].X < x)
                        {
                            underPoint = points[index - 1];
                        }
                        if (index + 1 < points.Count && points[index + 1].X < x)
                        {
                            underPoint = points[index + 1];
                        }
                    }
                }
            }
            if(nerByPoint ==null)return -1;
            if (underPoint == null)
                return nerByPoint.Y;
            // Example: below at (X 1, Y 10), above at (X 3, Y 20) and x = 2 give 2·10/2 + (20·1 −
            // 10·3)/(1 − 3) = 10 + 5 = 15.
            return x * (nerByPoint.Y - underPoint.Y) / (nerByPoint.X - underPoint.X) + (nerByPoint.Y * underPoint.X - underPoint.Y * nerByPoint.X) / (underPoint.X - nerByPoint.X);
        }

        /// <summary>
        /// When isX is true, value is an X and a Y is returned; when it is false, the roles are
        /// reversed. Without interpolation the search runs over the children in their current
        /// order, so a point's neighbours are its neighbours in the list.
        /// </summary>
        public double GetValueByAnotherValue(bool isX, double value)
        {
            if (!IsInterpolate)
            {
                List<GraphPointItem> graphPointItems = new List<GraphPointItem>();
                foreach (GraphPointItem graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItems.Add(graphPointItem);
                }
                if(!isX)
                    return GetNearestValueOfY(graphPointItems, value);
                return GetNearestValueOfX(graphPointItems, value);
            }


            // With interpolation on, a spline that was never built or has fewer than two points
            // yields 0, not the -1 the helpers use when nothing matches.
            if (_spline == null || _spline.Count<2) return 0;
            if (!isX)
                return GetNearestValueOfY(_spline, value);
            return GetNearestValueOfX(_spline, value);
        }
    }
}
