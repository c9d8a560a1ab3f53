/*
 * Contour node that caches its drawing object's vertex list, area, circle-note text settings, plot
 * and rectangle display flags and text layer, loading them all in Attach. Property setters write
 * cached settings back one value at a time: each opens a wrapper on AcId, assigns the value and
 * closes it. Failures are logged, and the field keeps the new value. Rectangle names, rectangle
 * geometry, vertex edits and the layer list bypass the cache and go to the drawing on every call.
 * As an IAreaContour it holds area objects and tests points against the cached vertices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Utils;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Galmeria.Studio.DocCore;

namespace Galmeria.Acad
{
    public class AcadContour : AcadNode, IAreaContour
    {
        public const string DefaultTextValue = "000";
        public const int version = 2;

        /// <summary>
        /// Holds the cached outline; CurvePnts exposes its Value, which Attach refills.
        /// </summary>
        private readonly ClearableEmpty<List<Point3d>> _curvePnts = new ClearableEmpty<List<Point3d>>();
        private string _text = DefaultTextValue;
        private double _textSize = 2.5d;
        private double _circleSize = 5.0d;
        private bool _isCircleNote = true;
        private bool _isContourPlotable = true;
        private bool _isRectOnPlan = true;
        /// <summary>
        /// Set only by Attach or the Area setter; no code shown here writes it back to the drawing.
        /// </summary>
        private double _area;
        private readonly ClearableList<IAreaObject> _areaObjects = new ClearableList<IAreaObject>();
        private Point3d _textPos;
        private string _textLayerName;

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            _area = wo.Area;
            var poses = wo.ContourVertexArray;
            // AcadUnitSize is an inherited member, refreshed here together with the contour data.
            AcadUnitSize = wo.AcadUnitSize;
            _textPos = wo.ContourCirclePosition;
            _text = wo.ContourCircleText;
            _textSize = wo.ContourCircleTextSize;
            _circleSize = wo.ContourCircleSize;
            _isCircleNote = wo.ContourIsCircle;
            _isContourPlotable = wo.ContourIsPlotable;
            _isRectOnPlan = wo.ContourIsShowRectsOnPlan;
            _textLayerName = wo.ContourTextLayer;
            // Clearing first means a second Attach replaces the vertices instead of appending to
            // them.
            CurvePnts.Clear();
            foreach (Point3d pos in poses)
                CurvePnts.Add(pos);
        }

        /// <summary>
        /// Each read opens the drawing object and copies its rectangle strings into a fresh list,
        /// so changes to the returned list do not reach the drawing.
        /// </summary>
        public List<string> CountourRectArray
        {
            get
            {
                var list = new List<string>();
                string[] coutourRects;
                using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    coutourRects = wo.CountourRectArray;
                    wo.Close();
                }
                foreach (var c in coutourRects)
                {
                    list.Add(c);
                }
                return list;
            }
        }

        /// <summary>
        /// Reads the vertices and the width and height of the rectangle at the given index. w and h
        /// start at zero and are filled through ref by CountourRectData.
        /// </summary>
        public AcadCountourRect GetCountorRect(int index)
        {
            var rec = new AcadCountourRect {Index =index};
            Point3d[] poses;
            double w=0f, h=0f;
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();
                poses = wo.CountourRectVertexArray(index);
                wo.CountourRectData(index, ref w, ref h);
                wo.Close();
            }
            // Copying happens after Close, from the array returned by the wrapper.
            foreach (var p in poses)
            {
                rec.Vertecies.Add(p);
            }
            rec.Wsize = w;
            rec.Hsize = h;
            return rec;
        }

        public double Area
        {
            get { return _area; }
            set { _area = value; }
        }

        public List<Point3d> CurvePnts
        {
            get { return _curvePnts.Value; }
        }

        /// <summary>
        /// Plain holder for one rectangle's index, vertices and size, as filled by GetCountorRect.
        /// </summary>
        public class AcadCountourRect
        {
            /// <summary>
            /// Stored as double although GetCountorRect assigns an int index.
            /// </summary>
            private double _index;
            private List<Point3d> _vertecies = new List<Point3d>();
            private double _w;
            private double hSize;

            public double Index
            {
                get { return _index; }
                set { _index = value; }
            }

            public List<Point3d> Vertecies
            {
                get { return _vertecies; }
                set { _vertecies = value; }
            }

            public double Wsize
            {
                get { return _w; }
                set { _w = value; }
            }

            public double Hsize
            {
                get { return hSize; }
                set { hSize = value; }
            }
        }

        /// <summary>
        /// Edits the drawing only; CurvePnts keeps the old vertices until the next Attach. Errors
        /// are logged and the caller gets no failure signal.
        /// </summary>
        public void RemoveVertex(int index)
        {
            try
            {
                using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    wo.ContourRemVertex(index);
                    wo.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
        }

        /// <summary>
        /// Inserts pos at index in the drawing object. As with RemoveVertex, the cached CurvePnts
        /// is not touched and errors are only logged.
        /// </summary>
        public void AddVertex(int index, Point3d pos)
        {
            try
            {
                using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    wo.ContourAddVertex(index, pos);
                    wo.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
        }

        /// <summary>
        /// PropertyOrder sorts the circle-note group: IsCircleNote 100, CircleText 101, TextSize
        /// 102, CircleSize 103, TextLayerName 105.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = "Текст:", Category = "Характеристики круговой выноски")]
        public string CircleText
        {
            get { return _text; }
            set
            {
                _text = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourCircleText = _text;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
                // Same as in the circle note: the title follows the text only for bound nodes,
                // even after a failed write.
                TitleName = value;
            }
        }

        /// <summary>
        /// Read-only; its only source is Attach.
        /// </summary>
        public Point3d TextPos
        {
            get { return _textPos; }
        }

        [PropertyOrder(102)]
        [Property(Text = "Размер текста: (мм) ", Category = "Характеристики круговой выноски")]
        public double TextSize
        {
            get { return _textSize; }
            set
            {
                _textSize = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourCircleTextSize = _textSize;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        [PropertyOrder(103)]
        [Property(Text = "Размер окружности: (мм)", Category = "Характеристики круговой выноски")]
        public double CircleSize
        {
            get { return _circleSize; }
            set
            {
                _circleSize = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourCircleSize = _circleSize;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        /// <summary>
        /// Only the flag stored on the drawing object changes here; the other circle-note values
        /// are kept whether it is on or off.
        /// </summary>
        [Property(Text = "Отображать круговую выноску", Category = "Характеристики круговой выноски")]
        [PropertyOrder(100)]
        public bool IsCircleNote
        {
            get { return _isCircleNote; }
            set
            {
                _isCircleNote = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourIsCircle = _isCircleNote;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        [PropertyOrder(130)]
        [Property(Text = "Печатать контур", Category = "CAD свойства")]
        public bool IsContourPlotable
        {
            get { return _isContourPlotable; }
            set
            {
                _isContourPlotable = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourIsPlotable = _isContourPlotable;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        /// <summary>
        /// Shares order 100 with IsCircleNote but sits in the "CAD свойства" category.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = "Отображать прямоугольники на плане", Category = "CAD свойства")]
        public bool IsRectOnPlan
        {
            get { return _isRectOnPlan; }
            set
            {
                _isRectOnPlan = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourIsShowRectsOnPlan = _isRectOnPlan;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        [TypeConverter(typeof (ValueListConverter<string>))]
        [PropertyOrder(105)]
        [Property(Text = "Слой выноски", Category = "Характеристики круговой выноски")]
        public string TextLayerName
        {
            get { return _textLayerName; }
            set
            {
                _textLayerName = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.ContourTextLayer = _textLayerName;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        /// <summary>
        /// When AcId.paperId is positive, the services are switched to that database before the
        /// layer list is read. The finally block switches back even if reading throws. For example,
        /// paperId 3 gives setDataBase(3), the read, then remDataBase. A value of zero or less
        /// reads the current database without switching.
        /// </summary>
        public List<string> TextLayerNameValues
        {
            get
            {
                if (AcId.paperId > 0)
                    ToolwareModule.AcadServices.Database.setDataBase(AcId.paperId);

                var list = new List<string>();
                try
                {
                    list.AddRange(ToolwareModule.AcadServices.DrawService.LayerDwgList);
                }
                finally
                {
                    if (AcId.paperId > 0)
                        ToolwareModule.AcadServices.Database.remDataBase();
                }

                return list;
            }
        }

        #region Implementation of IAreaContour

        /// <summary>
        /// Explicit implementation: callers reach the list only through IAreaContour.
        /// </summary>
        List<IAreaObject> IAreaContour.AreaObjects
        {
            get { return _areaObjects.Value; }
        }

        /// <summary>
        /// Virtual, so derived contours can report that they do not contain area objects.
        /// </summary>
        public virtual bool IsAreaObjectContainer
        {
            get { return true; }
        }

        /// <summary>
        /// Tests against the cached vertices from the last Attach, so edits made through AddVertex
        /// or RemoveVertex are not seen here.
        /// </summary>
        public bool IsPointInsideContour(Point3d position)
        {
            return Point3d.IsPointInsideContour(position, CurvePnts);
        }

        #endregion
    }
}
