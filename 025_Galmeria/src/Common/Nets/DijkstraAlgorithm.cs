/*
 * Builds a weighted graph from joints linked by two-ended segments and finds the cheapest routes
 * from one joint to every joint it can reach. Init numbers the joints by list position, turns each
 * joint's segments into bridges, and stores them in a sparse PhantomMatrix, which merges parallel
 * bridges between one pair into a MultipleDijkstraTraceBridge. DoDijkstra passes the start joint's
 * number to DijkstraMatrix.DoDei. DoDei relaxes edges from a FIFO queue and records, for each
 * reached joint, the least costly chain of bridges. Init must run before DoDijkstra, and it
 * rewrites DijkstraId on every joint it is given.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Common.Nets
{
    public sealed class DijkstraAlgorithm
    {
        /// <summary>
        /// Snapshot of the joints passed to Init; a joint's position in this list equals its
        /// DijkstraId and its row and column in the matrix.
        /// </summary>
        private List<IDijkstraJoint> _jointList = new List<IDijkstraJoint>();
        private DijkstraMatrix _dijkstra = new DijkstraMatrix(0);

        public List<DijkstraTraceBridge> Bridges { get; private set; }

        public void Init(List<IDijkstraJoint> jointObjList)
        {
            Bridges = new List<DijkstraTraceBridge>();
            // Copied, so later changes to the caller's list do not shift the ids the matrix is
            // indexed by.
            _jointList = new List<IDijkstraJoint>(jointObjList);
            for (var i = 0; i < jointObjList.Count; i++)
            {
                // Every id must be assigned before the bridge loop below, because that loop picks
                // the matrix column from the far joint's DijkstraId.
                jointObjList[i].DijkstraId = i;
            }
            
            _dijkstra = new DijkstraMatrix(_jointList.Count);
            for (var i = 0; i < _jointList.Count; i++)
            {
                var bridges = GetTraceBridges(_jointList[i]);
                Bridges.AddRange(bridges);
                foreach (var bridge in bridges)
                {
                    // Each bridge points from joint i to the far joint; the reverse direction is
                    // added only when the far joint's own Nodes lists the same segment. A second
                    // bridge into the same cell is merged by the PhantomMatrix setter rather than
                    // overwriting the first.
                    _dijkstra.Matrix[i, bridge.SecondJoint.DijkstraId] = bridge;
                }
            }
        }

        public DijkstraResult DoDijkstra(IDijkstraJoint startJoint, object? filterObject = null)
        {
            // Uses the start joint's DijkstraId, so the joint must be one passed to the most
            // recent Init.
            return _dijkstra.DoDei(startJoint.DijkstraId, _jointList, filterObject);
        }

        public bool IsJoint(IDijkstraJoint joint)
        {
            return _jointList.Contains(joint);
        }

        private static List<DijkstraTraceBridge> GetTraceBridges(IDijkstraJoint fJoint)
        {
            var traceBridge = new List<DijkstraTraceBridge>();
            foreach (var node in fJoint.Nodes)
            {
                // Only segments with exactly two nodes produce bridges; all other neighbours are
                // skipped.
                if (node is IDijkstraSegment segment && segment.Nodes.Count == 2)
                {
                    IDijkstraJoint? secondJoint;
                    // The far end is whichever node is not this joint by reference; when both ends
                    // are this joint, Nodes[1] is taken and the bridge loops back to the same
                    // joint.
                    if (!ReferenceEquals(segment.Nodes[0], fJoint))
                    {
                        secondJoint = segment.Nodes[0] as IDijkstraJoint;
                    }
                    else
                    {
                        secondJoint = segment.Nodes[1] as IDijkstraJoint;
                    }
                    // Segment ends that are not IDijkstraJoint produce no bridge.
                    if (secondJoint != null)
                    {
                        // The segment's Length becomes the cost of the bridge.
                        traceBridge.Add(new DijkstraTraceBridge(fJoint, secondJoint, segment, segment.Length));
                    }
                }
            }
            return traceBridge;
        }
    }

    internal sealed class DijkstraMatrix
    {
        public DijkstraMatrix(int dim)
        {
            Matrix = new PhantomMatrix(dim);
        }
        internal PhantomMatrix Matrix { get; }

        /// <summary>
        /// A joint goes back into the queue each time its distance drops, so it may be processed
        /// more than once. Example from start 0 with edges 0→1 cost 5, 0→2 cost 1 and 2→1 cost 2:
        /// dequeuing 0 sets dist[1]=5 and dist[2]=1; dequeuing 2 lowers dist[1] to 1+2=3 and
        /// replaces its chain with the bridges 0→2 and 2→1.
        /// </summary>
        public DijkstraResult DoDei(int startPoint, IReadOnlyList<IDijkstraJoint> jointList, object? filterObject)
        {
            var queue = new Queue<int>();
            var distanceDict = new Dictionary<int, double>();
            var vertexWayDict = new Dictionary<int, IDijkstraJoint>();
            var bridgesDict  = new Dictionary<int, List<DijkstraTraceBridge>>();
                
            distanceDict[startPoint] = 0;
            queue.Enqueue(startPoint);

            while (queue.Count > 0)
            {
                var vertex = queue.Dequeue();
                var phantom = Matrix[vertex];
                foreach (var pair in phantom)
                {
                    var x = pair.Value;
                    if (x == null)
                    {
                        continue;
                    }
                    var neighbour = pair.Key;
                    // The filter goes to the bridge; a null bridge or a NaN cost drops this edge
                    // from this search only.
                    var bridge = x.GetBridgeMinCost(filterObject, out var distance);
                    if (bridge == null || double.IsNaN(distance))
                    {
                        continue;
                    }
                    // A joint with no entry has not been reached yet and counts as infinitely far.
                    if (!distanceDict.TryGetValue(neighbour, out var dist))
                    {
                        dist = double.PositiveInfinity;
                    }

                    if (!distanceDict.TryGetValue(vertex, out var distance1))
                    {
                        distance1 = double.PositiveInfinity;
                    }

                    // Only a strict improvement is accepted, so an equal-cost route keeps the
                    // chain found first.
                    if (dist <= distance1 + distance)
                    {
                        continue;
                    }
                    
                    // A finite old distance means the neighbour may still be in the queue; it is
                    // removed first, so the enqueue below leaves it there once.
                    if (!double.IsPositiveInfinity(dist))
                    {
                        // ExcludeVertex drains the old queue, so its result has to replace it.
                        queue = queue.ExcludeVertex(neighbour);
                    }

                    distanceDict[neighbour] = distance1 + distance;
                    
                    // The start vertex has no chain, which gives an empty prefix for its direct
                    // neighbours.
                    if (!bridgesDict.TryGetValue(vertex, out var prevBridges))
                    {
                        prevBridges = new List<DijkstraTraceBridge>();
                    }
                    if (!bridgesDict.TryGetValue(neighbour, out var neighbourBridges))
                    {
                        neighbourBridges = new List<DijkstraTraceBridge>(prevBridges.Count + 1);
                        bridgesDict.Add(neighbour, neighbourBridges);
                    }
                    else
                    {
                        // The existing list object is cleared and refilled, so bridgesDict keeps
                        // the same instance for this neighbour.
                        neighbourBridges.Clear();
                    }
                    neighbourBridges.AddRange(prevBridges);
                    neighbourBridges.Add(bridge);
                    // Only joints reached through at least one bridge enter this map; the start
                    // joint appears only if a route back to it totals less than zero.
                    vertexWayDict[neighbour] = jointList[neighbour];
                    queue.Enqueue(neighbour);
                }
            }

            var ways = new DijkstraShotestWay[vertexWayDict.Count];
            var index = 0;
            foreach (var vPair in vertexWayDict)
            {
                // DijkstraShotestWay is a struct, and array element access writes straight into
                // the stored element rather than into a copy.
                ways[index].target = vertexWayDict[vPair.Key];
                ways[index].bridges = bridgesDict[vPair.Key];
                index++;
            }

            return new DijkstraResult(ways);
        }
    }

    public struct DijkstraResult
    {
        public DijkstraResult(DijkstraShotestWay[] ways) : this()
        {
            ShortestWays = ways;
        }

        private DijkstraShotestWay[] ShortestWays { get; }

        public DijkstraShotestWay GetWay(IDijkstraJoint joint)
        {
            // Matches by reference; when there is no entry, FirstOrDefault yields a default way
            // whose target is null, so IsExist returns false.
            return ShortestWays.FirstOrDefault(way => way.target == joint);
        }
    }

    public struct DijkstraShotestWay
    {
        public IDijkstraJoint? target { get; set; }
        public List<DijkstraTraceBridge>? bridges { get; set; }
        /// <summary>
        /// True only for a reached joint that has a non-empty bridge chain.
        /// </summary>
        public bool IsExist() => target != null && bridges != null && bridges.Count > 0;
    }
}
