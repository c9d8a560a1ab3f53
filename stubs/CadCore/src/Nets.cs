// Stand-in for the CAD core: the bank of wise objects by type and the structure of connectors, read from the objects
// the store keeps. The stand-in keeps no links between objects, so no object has nodes: a connector's runs between
// its connection points have no end nodes.
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    /// <summary>The objects of each type (the type id they were created with), on all papers.</summary>
    internal sealed partial class BankCollectionService
    {
        private readonly ObjectStore _store;

        internal BankCollectionService(ObjectStore store) { _store = store; }

        // The store is the bank: there is nothing to read in.
        ErrCode IBankCollectionService.loadBank() { return ErrCode.sOK; }

        GlobalId[] IBankCollectionService.getBankColl(int depId)
        {
            return _store.All.Where(o => o.Properties.ContainsKey("ObjectDepositId") && (int)o.Properties["ObjectDepositId"] == depId)
                .Select(o => o.Id).OrderBy(id => id.handle.low).ToArray();
        }
    }

    /// <summary>A connector's runs: from each connection point to the next one along its vertices.</summary>
    internal sealed partial class GraphIteratorService
    {
        private readonly ObjectStore _store;

        internal GraphIteratorService(ObjectStore store) { _store = store; }

        GlobalId[] IGraphIterator.getConnectionNodes(GlobalId woId) { return new GlobalId[0]; }
        GlobalId[] IGraphIterator.getNodes(GlobalId woId) { return new GlobalId[0]; }
        GlobalId IGraphIterator.getMainObjectNode(GlobalId woId) { return GlobalId.Null; }

        NextNodeData[] IGraphIterator.getConenctorStructure(GlobalId conn, bool useAttrLinks)
        {
            CadObject obj = _store.Find(conn);
            object vertices, points;
            if (obj == null || !obj.Properties.TryGetValue("Vertices", out vertices) || !obj.Properties.TryGetValue("ConnectionPoints", out points))
                return new NextNodeData[0];
            var polyline = (List<Point3d>)vertices;
            var cps = (List<CadConnectionPoint>)points;
            // The connection points in the order they lie along the connector.
            List<int> order = Enumerable.Range(0, cps.Count).Where(i => polyline.Contains(cps[i].Position))
                .OrderBy(i => polyline.IndexOf(cps[i].Position)).ToList();
            var runs = new List<NextNodeData>();
            for (int i = 1; i < order.Count; i++)
            {
                int from = polyline.IndexOf(cps[order[i - 1]].Position), to = polyline.IndexOf(cps[order[i]].Position);
                double length = 0;
                for (int v = from + 1; v <= to; v++)
                    length += (polyline[v] - polyline[v - 1]).Length();
                runs.Add(new NextNodeData { connObjId = conn, prevNodeId = GlobalId.Null, nextNodeId = GlobalId.Null, prevCpInd = order[i - 1], nextCpInd = order[i], length = length });
            }
            return runs.ToArray();
        }
    }

    internal sealed partial class WsWoWrapper
    {
        // The stand-in's connectors are polylines.
        bool IWsWoWrapper.get_ConnIsCurved() { return false; }

        /// <summary>The direction of the connector at a connection point: along its vertices, towards the next one.</summary>
        Point3d IWsWoWrapper.get_ConnDirection(int cpInd)
        {
            int index = Vertices.IndexOf(ConnectionPoints[cpInd].Position);
            if (index < 0 || Vertices.Count < 2)
                return new Point3d();
            Point3d direction = index < Vertices.Count - 1 ? Vertices[index + 1] - Vertices[index] : Vertices[index] - Vertices[index - 1];
            direction.Normilize();
            return direction;
        }
    }
}
