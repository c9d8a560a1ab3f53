/*
 * Creates trace connector objects between drawing objects and finishes them in one shared way.
 * CreateTrace opens both objects as nodes and reads each one's main connection point. If an object
 * already sits on both connection-point graph nodes, CreateTrace returns it instead of making a
 * new trace; otherwise it delegates to LinkObjects. LinkObjects and LinkObjectToConnector each
 * create a connector of the requested type, place its two end vertices and link the ends through
 * the link service. Both then call CheckAndCreateTrace, which adds path vertices, applies layer
 * and tooltip, raises TraceCreated and saves.
 */
using System;
using System.Collections.Generic;
using Galmeria.Kit;
using Galmeria.ModuleBase;

namespace Galmeria.Acad
{
    public class AcadTraceManager : CwComponent
    {
        #region Events
        public event EventHandler TraceCreated;
        #endregion

        #region Properties
        private IGraphIterator GraphIterator
        {
            get
            {
                return ToolwareModule.AcadServices.GraphIterator;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the id of the new or already existing trace, or GlobalId.Null in several cases:
        /// the ids are equal, either object is not an AcadNode or lacks a main connection point, or
        /// the two points coincide. The linked check runs before the position check, so coincident
        /// but already linked objects still return their shared object.
        /// </summary>
        public GlobalId CreateTrace<T>(GlobalId fObjId, GlobalId sObjId)
            where T : AcadTrace
        {
            if (fObjId == sObjId)
                return GlobalId.Null;

            AcadNet net = AcadNet.NewNet();
            var firstNode = net.OpenObject(fObjId) as AcadNode;
            if (firstNode == null)
                return GlobalId.Null;
            Point3d firstPos;
            int fCpIndex;
            if (!firstNode.GetMainCpInfo(out firstPos, out fCpIndex))
                return GlobalId.Null;
            var secondNode = net.OpenObject(sObjId) as AcadNode;
            if (secondNode == null)
                return GlobalId.Null;
            Point3d secondPos;
            int sCpIndex;
            if (!secondNode.GetMainCpInfo(out secondPos, out sCpIndex))
                return GlobalId.Null;

            {
                var traceId = IsObjectLinked(fObjId, sObjId, fCpIndex, sCpIndex);
                if (!traceId.IsNull)
                    return traceId;
            }

            if (firstPos == secondPos)
                return GlobalId.Null;

            var trace = LinkObjects<T>(fObjId, sObjId, firstPos, secondPos, fCpIndex, sCpIndex, null, string.Empty, new List<Point3d>());
            if (trace == null)
                return GlobalId.Null;
            return trace.AcId;
        }

        /// <summary>
        /// Looks up the graph node at each connection point and compares the incoming object lists
        /// of the two nodes. It returns the first shared id in the first node's order, or
        /// GlobalId.Null if either node is missing or nothing is shared.
        /// </summary>
        private GlobalId IsObjectLinked(GlobalId fObjId, GlobalId sObjId, int fCpIndex, int sCpIndex)
        {
            GlobalId node1 = GraphIterator.getNode(fObjId, fCpIndex);
            if (node1.IsNull)
                return GlobalId.Null;
            GlobalId node2 = GraphIterator.getNode(sObjId, sCpIndex);
            if (node2.IsNull)
                return GlobalId.Null;

            GlobalId[] inNode1, outNode1, inNode2, outNode2;
            GraphIterator.getNodeObjects(out inNode1, out outNode1, node1);
            GraphIterator.getNodeObjects(out inNode2, out outNode2, node2);

            var inNodes1 = new List<GlobalId>(inNode1);
            var inNodes2 = new List<GlobalId>(inNode2);

            // Contains is a linear search, so the cost grows with the product of the two incoming
            // list sizes.
            foreach (var objId in inNodes1)
            {
                if (inNodes2.Contains(objId))
                    return objId;
            }

            return GlobalId.Null;
        }

        /// <summary>
        /// Returns null when either id is null or the created connector does not open as an
        /// AcadTrace. Otherwise the trace it returns is already linked, decorated and saved. Vertex
        /// 0 takes pos1 and links to id1 at cpIndex1; vertex 1 takes pos2 and links to id2 at
        /// cpIndex2.
        /// </summary>
        public AcadTrace LinkObjects<T>(
            GlobalId id1, GlobalId id2,
            Point3d pos1, Point3d pos2,
            int cpIndex1, int cpIndex2,
            AcadSystemLayer layer,
            string tooltip,
            List<Point3d> pathPoints)
            where T : AcadTrace
        {
            if (id1.IsNull || id2.IsNull)
                return null;
            var objConn = ToolwareModule.ObjFactory.createConnector(typeof(T));
            var trace = AcadNet.NewNet().OpenObject(objConn) as AcadTrace;
            if (trace == null)
                return null;

            trace.SetVertextPosition(0, pos1);
            trace.SetVertextPosition(1, pos2);

            // checkEvents runs here before the two makeLink calls and again in CheckAndCreateTrace
            // before commandEnded, so both ends are linked before the trace is finished.
            ToolwareModule.AcadServices.LinkService.checkEvents();
            ToolwareModule.AcadServices.LinkService.makeLink(trace.AcId, 0, id1, cpIndex1);
            ToolwareModule.AcadServices.LinkService.makeLink(trace.AcId, 1, id2, cpIndex2);

            CheckAndCreateTrace(trace, pathPoints, layer, tooltip);

            return trace;
        }

        private List<Point3d> GetMiddleVertcies(AcadTrace traceObj, int cpIndex, Point3d closestPoint, Point3d objPos)
        {
            var gvList = new List<Point3d>();
            Point3d GP = new Point3d();
            if (traceObj.GetConnCpIdDirection(cpIndex, ref GP) != ErrCode.sOK)
                return gvList;
            if (GP.Length() == 0.0)
                return gvList;
            var curVector = objPos - closestPoint;
            if (ToolwareModule.AcadServices.MathService.isPerpendicular(curVector, GP))
                return gvList;
            double angle = ToolwareModule.AcadServices.MathService.angleToVector(GP, curVector);
            double pro = curVector.Length() * Math.Cos(angle);
            if (pro == 0.0)
                return gvList;
            double scale = pro / GP.Length();
            GP *= scale;
            gvList.Add(GP + closestPoint);
            return gvList;
        }

        /// <summary>
        /// Same flow as LinkObjects, except vertex 1 is attached with makeIncutLink into segment
        /// segIndex of the connector connId at connPos, rather than to a connection point.
        /// </summary>
        public AcadTrace LinkObjectToConnector<T>(GlobalId objId, GlobalId connId, Point3d objPos, Point3d connPos, int cpIndex, int segIndex, AcadSystemLayer layer, string tooltip, List<Point3d> pathPoints)
            where T : AcadTrace
        {
            if (objId.IsNull || connId.IsNull)
                return null;
            var objConn = ToolwareModule.ObjFactory.createConnector(typeof(T));
            var trace = AcadNet.NewNet().OpenObject(objConn) as AcadTrace;
            if (trace == null)
                return null;

            trace.SetVertextPosition(0, objPos);
            trace.SetVertextPosition(1, connPos);

            ToolwareModule.AcadServices.LinkService.checkEvents();
            ToolwareModule.AcadServices.LinkService.makeLink(trace.AcId, 0, objId, cpIndex);
            ToolwareModule.AcadServices.LinkService.makeIncutLink(connId, connPos, segIndex, trace.AcId, 1);

            CheckAndCreateTrace(trace, pathPoints, layer, tooltip);

            return trace;
        }

        /// <summary>
        /// pathPoints must not be null; CreateTrace passes an empty list, which adds no vertices.
        /// Element k is added with vertex index k+1, so the points are added in list order. A null
        /// layer or one with an empty name, and an empty tooltip, leave those settings untouched.
        /// </summary>
        private void CheckAndCreateTrace(AcadTrace trace, List<Point3d> pathPoints, AcadSystemLayer layer, string tooltip)
        {
            for (int i = 1; i < pathPoints.Count + 1; ++i)
                trace.AddVertex(i, pathPoints[i - 1]);
            ToolwareModule.AcadServices.LinkService.checkEvents();
            ToolwareModule.AcadServices.LinkService.commandEnded();

            if (layer != null && !string.IsNullOrEmpty(layer.LayerName))
                ToolwareModule.LayerService.SetObjectLayer(trace, layer);
            if (!string.IsNullOrEmpty(tooltip))
                trace.Tooltip = tooltip;

            // Handlers receive the trace with its layer and tooltip already applied, but before
            // Save runs.
            if (TraceCreated != null)
                TraceCreated(this, new ObjectArg(trace));

            trace.Save();
        }
        #endregion
    }
}
