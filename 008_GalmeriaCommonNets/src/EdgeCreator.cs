/*
 * Factory that returns a new, empty Edge as an IEdge on each call.
 */
namespace Galmeria.Common.Nets
{
	public class EdgeCreator: IEdgeCreator {
		#region IEdgeCreator Members

		public IEdge Create() {
			return new Edge();
		}

		#endregion
	}
}
