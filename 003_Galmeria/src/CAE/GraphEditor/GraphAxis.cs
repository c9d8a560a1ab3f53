using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Galmeria.Utils;
using Galmeria.Wpf;

namespace Galmeria.CAE.GraphEditor
{
    public class GraphAxis : GraphObject
    {
        public GraphAxis(GraphContainer graphContainer)
            : base(graphContainer)
        {

            
        }

        private void DrawTexts(DrawingContext dc)
        {
            GraphItem item = GraphContainer.GraphItem;

            Typeface typeFace = GraphContainer.Typeface;
            FormattedText formattedTextX = new FormattedText(!item.IsAxisPropReadOnly ? item.NameX : item.NameXReadOnly,
                                                             System.Threading.Thread.CurrentThread.CurrentUICulture,
                                                             FlowDirection.LeftToRight, typeFace,
                                                             GraphContainer.TextSizeAxis, System.Windows.Media.Brushes.Black);
            FormattedText formattedTextY = new FormattedText(!item.IsAxisPropReadOnly ? item.NameY : item.NameYReadOnly,
                                                             System.Threading.Thread.CurrentThread.CurrentUICulture,
                                                             FlowDirection.LeftToRight, typeFace,
                                                             GraphContainer.TextSizeAxis, System.Windows.Media.Brushes.Black);
            FormattedText formattedTextName = new FormattedText(item.Name,
                                                             System.Threading.Thread.CurrentThread.CurrentUICulture,
                                                             FlowDirection.LeftToRight, typeFace,
                                                             GraphContainer.TextSizeName, System.Windows.Media.Brushes.Black);
            double x; 

            // The X label goes after the right end of the axis, unless the start reaches further
            // from the origin; in that case it is placed left of the start, offset by the label
            // width.
            x = GraphContainer.XFinalPoint.X > Math.Abs(GraphContainer.XStartPoint.X)
                    ? GraphContainer.XFinalPoint.X
                    : GraphContainer.XStartPoint.X - formattedTextX.Width;

            // The Y label is drawn at whichever axis end is further from zero in Y.
            double y = Math.Abs(GraphContainer.YFinalPoint.Y) > Math.Abs(GraphContainer.YStartPoint.Y) ? GraphContainer.YFinalPoint.Y : GraphContainer.YStartPoint.Y;
            dc.DrawText(formattedTextX, new Point(x, GraphContainer.XFinalPoint.Y));
            // The extra 15 units keep the Y label clear of the axis line.
            dc.DrawText(formattedTextY, new Point(GraphContainer.YFinalPoint.X - formattedTextY.Width - 15, y));
            // The title is centred over the X axis and lifted 1.7 text heights above the top of
            // the Y axis.
            dc.DrawText(formattedTextName, new Point((GraphContainer.XFinalPoint.X + GraphContainer.XStartPoint.X) / 2 - formattedTextName.Width / 2, GraphContainer.YFinalPoint.Y - formattedTextName.Height * 1.7));            
        }

        /// <summary>
        /// Both axis lines are drawn first, so the labels are painted over them.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            if (dc == null)
                return;
            GraphItem item = GraphContainer.GraphItem;
            var penX = new Pen(new SolidColorBrush(item.ColorX.Convert()),GraphContainer.GraphItem.ThicknessX);
            var penY = new Pen(new SolidColorBrush(item.ColorY.Convert()),
                               GraphContainer.GraphItem.ThicknessY);
               
            dc.DrawLine(penX, GraphContainer.XStartPoint, GraphContainer.XFinalPoint);
            dc.DrawLine(penY, GraphContainer.YStartPoint, GraphContainer.YFinalPoint);
            DrawTexts(dc);
                 
        }
    }
}
