/*
 * Runs an edge traversal over an AcadNet from the given start nodes, on a new iterator or on one
 * passed in, and hands that iterator this builder's edge factory.
 */
using Galmeria.Common.Nets;

namespace Galmeria.Acad
{
    public class AcadEdgeNetBuilder : ModuleBase.CwComponent, IEdgeCreator
    {
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        private IEdgeCreator _edgeCreator;

        public void processNet(AcadNet net, Node[] startNodes)
        {
            var iter = new AcadEdgeNetIterator(net, EdgeCreator);
            iter.StartBypassFromDevices(startNodes);
        }

        public void processNet(AcadNet net, AcadEdgeNetIterator iter, Node[] startNodes)
        {
            iter.EdgeCreator = EdgeCreator;
            iter.StartBypassFromDevices(startNodes);
        }

        public IEdgeCreator EdgeCreator
        {
            // With no creator assigned, the builder itself is returned, so the iterator always
            // gets a factory; its own Create makes a plain Edge.
            get { return _edgeCreator ?? this; }
            set { _edgeCreator = value; }
        }

        IEdge IEdgeCreator.Create()
        {
            return new Edge();
        }
    }
}
