using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Galmeria.Wpf;

namespace Galmeria.CAE.GraphEditor
{
    /// <summary>
    /// Базовый класс для графических объектов
    /// </summary>
    public abstract class GraphObject
    {
        protected GraphContainer GraphContainer;
        /// <summary>
        /// Метод рисования объекта
        /// </summary>
        /// <param name="dc">Контекст рисования</param>
        public abstract void Draw(DrawingContext dc);
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="graphContainer">Контейнер графа</param>
        public GraphObject(GraphContainer graphContainer)
        {
            GraphContainer = graphContainer;
        }
    }
    /// <summary>
    /// Класс графического объекта "Граф"
    /// </summary>
    public class Graph : GraphObject
    {
        public Graph(GraphContainer graphContainer)
            : base(graphContainer) { }
        /// <summary>
        /// Draws the line first and then the point markers over it. With no points, nothing is
        /// drawn at all, not even the points.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            //создаем группу
            DrawingGroup dg = new DrawingGroup();
            GraphItem gi = GraphContainer.GraphItem;
            //проверяем на необходимость интерполяции
            List<PathFigure> figures = (gi.IsInterpolate)
                ? CreateInterpolatedGraph()
                : CreateNotInterpolatedGraph();
            if (figures == null)
                return;
            PathGeometry pg = new PathGeometry(figures);
            //производим установку пера
            Pen pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(gi.GraphColor)), gi.GraphLineThickness);
            dg.Children.Add(new GeometryDrawing(null, pen, pg));
            dc.DrawDrawing(dg);

            DrawPoints(dc);
        }
        /// <summary>
        /// Метод отрисовки точек графика
        /// </summary>
        /// <param name="dc">Контекст рисования</param>
        private void DrawPoints(DrawingContext dc)
        {
            GraphItem graphItem = GraphContainer.GraphItem;
            //перебираем все точки на графике
            foreach (Point p in GraphContainer.Points)
            {
                //отрисовка точек графика, задаем их цвет и толщину
                dc.DrawEllipse(new SolidColorBrush(CwColorConverter.Convert(graphItem.PointColor)), null, p,
                    graphItem.GraphLineThickness * graphItem.PointThickness, graphItem.GraphLineThickness * graphItem.PointThickness);
            }
        }
        /// <summary>
        /// Метод отрисовки неинтерполированного графика
        /// </summary>
        /// <returns></returns>
        private List<PathFigure> CreateNotInterpolatedGraph()
        {
            //формирование сегмента и фигуры для отрисовки графика
            PolyLineSegment segment = new PolyLineSegment(GraphContainer.Points, true);
            for (int i = 0; i < segment.Points.Count; i++)
            {
                Point p = segment.Points[i];
                p.X = GraphContainer.ConvertX(p.X);
                p.Y = GraphContainer.ConvertX(p.Y);
            }
            List<PathSegment> PolylineSegmentArray = new List<PathSegment>() { segment };
            // A figure needs a start point, so an empty point list gives null, and Draw then
            // returns.
            if (segment.Points.Count != 0)
            {
                // The figure is left open, so the last point is not joined to the first.
                return new List<PathFigure>() { new PathFigure(segment.Points[0], PolylineSegmentArray, false) };
            }
            return null;
        }
        /// <summary>
        /// Метод отрисовки интерполированного графика
        /// </summary>
        /// <returns></returns>
        private List<PathFigure> CreateInterpolatedGraph()
        {
            List<PathFigure> res = new List<PathFigure>();
            PointCollection pc = new PointCollection(GraphContainer.Points);
            for(int i = 0; i < pc.Count; i++)
            {
                Point p = pc[i];
                p.X = GraphContainer.ConvertX(p.X);
                p.Y = GraphContainer.ConvertX(p.Y);
            }
            //формирование фигуры графика
            res.Add(WpfSplineCreator.CreateSpline(pc, 0.35, null, false, false, 0.25));
            return res;
        }
    }
}
