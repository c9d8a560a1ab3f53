/*
 * Factory contract for creating edges, letting callers choose the IEdge implementation.
 */
namespace Galmeria.Common.Nets {
	public interface IEdgeCreator {
		IEdge Create();
	}
}
