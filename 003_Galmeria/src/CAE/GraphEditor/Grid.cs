using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Galmeria.Wpf;


namespace Galmeria.CAE.GraphEditor
{
    /// <summary>
    /// Класс ренедра сетки. Унаследован от: GraphObject 
    /// </summary>
    public class Grid : GraphObject
    {
        /// <summary>
        /// Конструктор класса Galmeria.CAE.GraphEditor.Grid
        /// </summary>
        /// <param name="graphContainer">Параметр graphContainer типа Galmeria.CAE.GraphEditor.GraphContainer, представляет объект, который содержит данные о графике</param>
        public Grid(GraphContainer graphContainer)
            : base(graphContainer)
        {
        }

        /// <summary>
        /// Отрисовка сетки
        /// </summary>
        /// <param name="dc">Параметр dc типа System.Windows.Media.DrawingContext, представляет логический класс, используемый для рисования контента</param>

        public override void Draw(DrawingContext dc)
        {
            if (dc == null)
                return;
            GraphItem graphItem = GraphContainer.GraphItem;
            var pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(graphItem.GridColor)), graphItem.ThicknessGrid);
            // Lines start at InitialPoint and step outward in both directions, so a grid line
            // always passes through it. That line and its caption are drawn twice, once by each
            // loop. StepX must be positive, or this loop and the next never end.
            for (double x = GraphContainer.InitialPoint.X; x < GraphContainer.XFinalPoint.X; x += GraphContainer.StepX)
            {
                dc.DrawLine(pen, new Point(x, GraphContainer.YStartPoint.Y), new Point(x, GraphContainer.YFinalPoint.Y));
                DrawCaption(dc, x, true);
            }
            for (double x = GraphContainer.InitialPoint.X; x > GraphContainer.XStartPoint.X; x -= GraphContainer.StepX)
            {
                dc.DrawLine(pen, new Point(x, GraphContainer.YStartPoint.Y), new Point(x, GraphContainer.YFinalPoint.Y));
                DrawCaption(dc, x, true);
            }


            // This loop steps toward YFinalPoint by decreasing y, and the next steps toward
            // YStartPoint by increasing y. StepY must be positive for both to terminate.
            for (double y = GraphContainer.InitialPoint.Y; y > GraphContainer.YFinalPoint.Y; y -= GraphContainer.StepY)
            {
                dc.DrawLine(pen, new Point(GraphContainer.XStartPoint.X, y), new Point(GraphContainer.XFinalPoint.X, y));
                DrawCaption(dc, y, false);
            }

            for (double y = GraphContainer.InitialPoint.Y; y < GraphContainer.YStartPoint.Y; y += GraphContainer.StepY)
            {
                dc.DrawLine(pen, new Point(GraphContainer.XStartPoint.X, y), new Point(GraphContainer.XFinalPoint.X, y));
                DrawCaption(dc, y, false);
            }
        }

        /// <summary>
        /// Заполнение списка подписями к ячейкам сетки
        /// </summary>
        /// <param name="dc">Параметр dc типа System.Windows.Media.DrawingContext, представляет логический класс, используемый для рисования контента</param>
        /// <param name="value">Параметр value типа System.Double, представляет значение координаты для вычисления подписи</param>
        /// <param name="isX">Параметр isX типа System.Boolean, представляет признак подписи для оси X и Y</param>
        private void DrawCaption(DrawingContext dc, double value, bool isX)
        {
            GraphItem graphItem = GraphContainer.GraphItem;
            Typeface typeface = GraphContainer.Typeface;
            // Y captions convert the negated coordinate, while X captions convert it as is.
            string textValue = (isX ? GraphContainer.UnConvertX(value).ToString() : GraphContainer.UnConvertY(-value).ToString());
            var formattedTextValue = new FormattedText(textValue,Thread.CurrentThread.CurrentUICulture,FlowDirection.LeftToRight,typeface,GraphContainer.GraphItem.СaptionSizeGrid ,Brushes.Black);
                
            var point = new Point();
            if (isX == true)
            {
                // The caption is shifted right by half its width. For example, at x = 100 with a
                // width of 20, the text starts at 110.
                point.X = value  + (formattedTextValue.Width / 2);
                point.Y = GraphContainer.XStartPoint.Y  +  graphItem.СaptionSizeGrid;
            }
            else
            {
                // Y captions end at the axis minus the caption size. For example, with an axis at
                // 50, size 10 and width 25, the text starts at 15.
                point.X = GraphContainer.YStartPoint.X - graphItem.СaptionSizeGrid - formattedTextValue.Width;
                point.Y = value - formattedTextValue.Height;
            }
            dc.DrawText(formattedTextValue, point);
        }
    }
}
