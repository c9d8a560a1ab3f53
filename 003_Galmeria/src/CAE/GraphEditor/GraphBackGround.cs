/*
 * Paints the graph background as a white rectangle with no outline, positioned and sized by the
 * owning container.
 */
using System.Windows.Media;

namespace Galmeria.CAE.GraphEditor
{
	public class GraphBackGround : GraphObject
	{
		public GraphBackGround(GraphContainer graphContainer)
			: base(graphContainer)
		{
		}

		public override void Draw(DrawingContext dc)
		{
			// A null context draws nothing.
			if (dc == null)
				return;
			
			dc.DrawRectangle(Brushes.White, null, new System.Windows.Rect(this.GraphContainer.BackgroundStartPoint, this.GraphContainer.BackGroundSize));
		}
	}
}
