/*
 * Walks a net's graph but keeps only edges along trace segments tied to the fider in IterFider.
 * GetEdges takes the trace-segment children of the current Node and builds one edge per segment
 * that passes IsTraceValid and has a joint at its far end. An edge that runs straight back along
 * the previous edge is dropped. IterFider must be set before iterating, or no edges are produced.
 */
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.Common.Nets;
using System.Collections.Generic;

namespace Galmeria.CAE
{
    internal class ElGroupEdgeNetIterator : AcadEdgeNetIterator
    {
        private CaeFider _fider = null;

        public ElGroupEdgeNetIterator(AcadNet net)
            : base(net, new ElEdgeCreator())
        {
        }

        protected override void GetEdges(Edges edges, IJointObject joint, Edge prevEdge)
        {
            if (IterFider == null)
            {
                return;
            }

            Node currentPoint = joint as Node;
            if (currentPoint == null)
            {
                return;
            }

            List<Node> segments = new List<Node>();
            foreach (Node node in currentPoint.Nodes)
            {
                if (node is ITraceSegment)
                {
                    segments.Add(node);
                }
            }

            foreach (Node node in segments)
            {
                ITraceSegment segment = (ITraceSegment)node;
                if (!IsTraceValid(segment))
                {
                    continue;
                }

                // The edge is created before the far joint is known, so it is simply discarded
                // when GetNextJoint returns null.
                Edge edge = _EdgeCreator.Create() as Edge;

                IJointObject next = base.GetNextJoint(segment as Node, joint as Node);
                if (next != null)
                {
                    edge.Source = joint as Node;
                    edge.Target = next as Node;
                    edge.Connector = segment.RealTrace;
                    edge.TraceSegment = segment as Node;

                    edge.Length = segment.Length;

                    // Drops the edge only when it leads back to the previous edge's source through
                    // the same connector. A different trace to that same node is still kept.
                    if (edge.Target != prevEdge.Source || edge.Connector != prevEdge.Connector)
                    {
                        edges.Add(edge);
                    }
                }
            }
        }


        private bool IsTraceValid(ITraceSegment segment)
        {
            ITraceObject trace = segment.RealTrace as ITraceObject;
            if (trace == null)
            {
                return false;
            }

            if (trace.CanalList.Count < 1)
            {
                return false;
            }

            // Only the first canal of the trace is checked, even when the trace lists several.
            ScsCanal canal = trace.CanalList[0] as ScsCanal;
            if (canal == null)
            {
                return false;
            }

            List<ElGroupSegment> ElGroupSegments = canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
            foreach (ElGroupSegment ElGroupSegment in ElGroupSegments)
            {
                // This is a reference comparison against the current fider.
                if (ElGroupSegment.Group == IterFider)
                {
                    return true;
                }
            }

            return false;
        }

        public CaeFider IterFider
        {
            get { return _fider; }
            set { _fider = value; }
        }
    }
}
