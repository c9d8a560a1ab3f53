/*
 * Answers graph queries for AcadNet objects. It asks the drawing's graph iterator for the main
 * joint or for all connection joints of an object, then opens them in that object's net. It also
 * finds the shortest trace segment shared by two joints. A node outside an AcadNet, a node that is
 * not an AcadObject, or one with a null AcId gives null.
 */
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public class AcadNetService : CwComponent
    {
        public IJointObject GetMainObjectJoint(Galmeria.Common.Nets.INode node)
        {
            
            if (!(node.Net is AcadNet)) return null;

            AcadObject acadObject = node as AcadObject;
            if (acadObject == null) return null;
            if (acadObject.AcId.IsNull) return null;
            
            var id=ToolwareModule.AcadServices.GraphIterator.getMainObjectNode(acadObject.AcId);

            // If the returned id does not open as an IJointObject, the result is null.
            return acadObject.Net.OpenObject(id) as IJointObject;
        }

        public List<IJointObject> GetMainObjectJoints(Node node)
        {
            if (!(node.Net is AcadNet))
                return null;

            AcadObject acadObject = node as AcadObject;
            if (acadObject == null)
                return null;
            if (acadObject.AcId.IsNull)
                return null;

            var ids = ToolwareModule.AcadServices.GraphIterator.getConnectionNodes(acadObject.AcId);
            
            var result = new List<IJointObject>();

            // Entries are not filtered. An id that fails to open as a joint adds null, so the
            // result has one entry per returned id.
            foreach (var id in ids)
            {
                IJointObject j = acadObject.Net.OpenObject(id) as IJointObject;
                result.Add(j);
            
            }
            return result;
        }

        public ITraceSegment GetTrace(IJointObject sJoint, IJointObject eJoint)
        {
            // The same joint on both ends has no trace between them, so it gives null.
            if (sJoint == eJoint) return null; 
            if (sJoint == null || eJoint == null) return null;

            var sFromNode = sJoint as Node;
            var eFromNode = eJoint as Node;

            var sTraces = new List<ITraceSegment>();
            var eTraces = new List<ITraceSegment>();

            foreach (Node n in sFromNode.Nodes)
            {
                if (n is ITraceSegment)
                    sTraces.Add(n as ITraceSegment);
            }

            // eTraces ends up as the trace segments that both joints list among their nodes.
            foreach (Node n in eFromNode.Nodes)
            {
                if ((n is ITraceSegment) && sTraces.Contains(n as ITraceSegment))
                    eTraces.Add(n as ITraceSegment);
            }

            ITraceSegment result = null;

            // Picks the shortest shared trace, and ties keep the first one found. For example,
            // shared lengths 5 and 3 give the trace of length 3. No shared trace gives null.
            foreach (ITraceSegment trace in eTraces)
            {
                if (result == null) result = trace;
                else
                    if (trace.Length < result.Length)
                        result = trace;
            }

            return result;
        }
    }


}
