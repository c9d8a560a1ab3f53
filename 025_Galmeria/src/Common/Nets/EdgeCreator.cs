/*
 * Returns a fresh Edge, with every field at its default, on each call.
 */
namespace Galmeria.Common.Nets
{
    public sealed class EdgeCreator : IEdgeCreator
    {
        public IEdge Create()
        {
            return new Edge();
        }
    }
}
