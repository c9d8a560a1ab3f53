/*
 * Finds the points where 2D edges cross or overlap and, for each point, groups the edges meeting
 * there with each edge's parameter along itself. Degenerate edges are dropped, and collinear
 * overlaps are found first by grouping edges per line key. Crossings are then found by a sweep
 * over Y-sorted endpoint events, handled batch by batch. Within a batch, new edges are tested in
 * parallel against an R-tree of active edges and then sequentially against each other; only after
 * that is the tree updated, so it is read concurrently but never written while being read. Results
 * collect in a concurrent dictionary keyed by the exact point.
 */
using System.Collections.Concurrent;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public sealed class SweepLineAlgorithmParallel : ISweepLineAlgorithm
{
    private const float Epsilon = 1e-7f;


    public IReadOnlyList<EdgeIntersectionInfo> FindIntersections(IReadOnlyList<ProjectedEdge> projectedEdges, CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(projectedEdges, nameof(projectedEdges));

        // Edges whose endpoints coincide within Epsilon are dropped, since they have no direction
        // for the crossing tests.
        var edges = projectedEdges.Where(e => !IsPointEqual(e.Start, e.End)).ToList();
        if (edges.Count == 0)
        {
            return [];
        }

        var events = new List<Event>(edges.Count * 2);
        foreach (var edge in edges)
        {
            // The endpoint with lower Y, or lower X when Y ties, becomes the Start event. Example:
            // for an edge from (3,5) to (1,5) the Y values tie and 1 < 3, so (1,5) is the start.
            var startFirst = edge.Start.Y < edge.End.Y || (edge.Start.Y == edge.End.Y && edge.Start.X <= edge.End.X);
            var first = startFirst ? edge.Start : edge.End;
            var last = startFirst ? edge.End : edge.Start;
            events.Add(new Event(first.Y, first.X, EventType.Start, edge));
            events.Add(new Event(last.Y, last.X, EventType.End, edge));
        }

        events.Sort((a, b) =>
        {
            var cmpY = a.Y.CompareTo(b.Y);
            if (cmpY != 0)
            {
                return cmpY;
            }

            var cmpX = a.X.CompareTo(b.X);
            if (cmpX != 0)
            {
                return cmpX;
            }

            // Ties on position fall to event type, and Start is declared before End, so at a
            // shared point a starting edge sorts before an ending one.
            return a.Type.CompareTo(b.Type);
        });

        var activeEdgeIndex = new RTree();
        // Keys compare by exact coordinates, so two computed points that differ only by rounding
        // land in separate entries.
        var intersectionDict = new ConcurrentDictionary<Vector2, ConcurrentBag<(ProjectedEdge Edge, float T)>>();

        // Runs before the sweep; IntersectWithActive skips pairs sharing a line key, so their
        // overlaps are found only by this pass.
        FindCollinearOverlaps(edges, intersectionDict);

        int i = 0;
        while (i < events.Count)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var batchY = events[i].Y;
            int j = i;
            // A batch is the run of consecutive events whose Y lies within Epsilon of the first
            // event's Y.
            while (j < events.Count && MathF.Abs(events[j].Y - batchY) < Epsilon)
            {
                j++;
            }

            var batch = events.GetRange(i, j - i);
            var startEvents = batch.Where(e => e.Type == EventType.Start).ToList();

            // parallel intersect with active edges only for start events
            Parallel.ForEach(startEvents, (evt, _) =>
            {
                // Workers only read the tree, which is not modified until the update loop below;
                // results go into the concurrent dictionary and bags.
                cancellationToken.ThrowIfCancellationRequested();
                IntersectWithActive(evt, activeEdgeIndex, intersectionDict);
            });

            // intersect intra-batch edges sequentially
            for (int k = 0; k < startEvents.Count; k++)
            {
                for (int l = k + 1; l < startEvents.Count; l++)
                {
                    var e1 = startEvents[k].Edge;
                    var e2 = startEvents[l].Edge;
                    // Near-parallel pairs are skipped here; GetIntersection would also return null
                    // for them.
                    if (!IsCollinear(e1, e2))
                    {
                        var intersection = GetIntersection(e1, e2, out var t1, out var t2);
                        if (intersection is { } pt)
                        {
                            var bag = intersectionDict.GetOrAdd(pt, _ => new ConcurrentBag<(ProjectedEdge, float)>());
                            bag.Add((e1, t1));
                            bag.Add((e2, t2));
                        }
                    }
                }
            }

            // update active edge index for start/end events
            foreach (var evt in batch)
            {
                // Edges ending in this batch are removed only after the start edges were tested,
                // so an edge ending at the Y where another starts is still found touching it.
                if (evt.Type == EventType.Start)
                {
                    activeEdgeIndex.Insert(evt.Edge);
                }
                else if (evt.Type == EventType.End)
                {
                    activeEdgeIndex.Remove(evt.Edge);
                }
            }
            i = j;
        }

        var result = new List<EdgeIntersectionInfo>(intersectionDict.Count);
        foreach (var kvp in intersectionDict)
        {
            // An edge can be recorded more than once at a point, by the overlap pass and the
            // sweep; DistinctBy keeps the first entry per edge in the bag's enumeration order, and
            // its parameter is the one reported.
            var unique = kvp.Value.DistinctBy(x => x.Edge).ToList();
            result.Add(new EdgeIntersectionInfo(unique));
        }

        return result;
    }


    private static void IntersectWithActive(Event evt, RTree activeEdgeIndex, ConcurrentDictionary<Vector2, ConcurrentBag<(ProjectedEdge Edge, float T)>> intersectionDict)
    {
        var edge = evt.Edge;
        var intersectionRelated = 0;
        var edgeLine = edge.LineKey;
        // The tree returns edges whose boxes overlap this edge's box; GetIntersection does the
        // exact test.
        var bbox = BoundingBox.FromEdge(edge);
        foreach (var other in activeEdgeIndex.Search(bbox))
        {
            var otherLine = other.LineKey;
            // Edges on the same line key are left to FindCollinearOverlaps.
            if (edgeLine.Equals(otherLine))
            {
                continue;
            }

            var intersection = GetIntersection(edge, other, out var t1, out var t2);
            if (intersection is { } pt)
            {
                var bag = intersectionDict.GetOrAdd(pt, _ => new ConcurrentBag<(ProjectedEdge, float)>());
                bag.Add((edge, t1));
                bag.Add((other, t2));
                intersectionRelated++;
            }
        }
    }

    /// <summary>
    /// Solves a.Start + t·d1 = b.Start + u·d2 with 2D cross products; both parameters must lie in
    /// [0,1] widened by Epsilon. Example: a (0,0)→(2,2), b (0,2)→(2,0): d1 (2,2), d2 (2,−2), denom
    /// −8, diff (0,2), t = −4/−8 = 0.5, u = −4/−8 = 0.5, point (1,1).
    /// </summary>
    private static Vector2? GetIntersection(ProjectedEdge a, ProjectedEdge b, out float tA, out float tB)
    {
        tA = tB = float.NaN;
        var d1 = a.End - a.Start;
        var d2 = b.End - b.Start;
        var denom = d1.X * d2.Y - d1.Y * d2.X;
        // A near-zero cross product means parallel or collinear lines with no single crossing
        // point; the out parameters stay NaN.
        if (MathF.Abs(denom) < Epsilon) return null;
        var diff = b.Start - a.Start;
        var t = (diff.X * d2.Y - diff.Y * d2.X) / denom;
        var u = (diff.X * d1.Y - diff.Y * d1.X) / denom;
        if (t < -Epsilon || t > 1 + Epsilon || u < -Epsilon || u > 1 + Epsilon) return null;
        tA = t;
        tB = u;
        return a.Start + t * d1;
    }

    private static bool IsPointEqual(Vector2 a, Vector2 b)
    {
        return MathF.Abs(a.X - b.X) < Epsilon && MathF.Abs(a.Y - b.Y) < Epsilon;
    }

    private static bool IsCollinear(ProjectedEdge a, ProjectedEdge b)
    {
        var v1 = a.End - a.Start;
        var v2 = b.End - b.Start;
        var cross = v1.X * v2.Y - v1.Y * v2.X;
        return MathF.Abs(cross) < Epsilon;
    }

    /// <summary>
    /// For two collinear segments, sorts the four endpoints along the line and takes the middle two
    /// as the overlap. Example: vertical (0,0)–(0,4) and (0,2)–(0,6) sort by Y to 0, 2, 4, 6,
    /// giving the overlap (0,2)–(0,4).
    /// </summary>
    private static bool TryGetCollinearOverlap(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 overlapStart, out Vector2 overlapEnd)
    {
        overlapStart = overlapEnd = default;
        bool isVertical = MathF.Abs(a1.X - a2.X) < Epsilon;
        bool isVertical2 = MathF.Abs(b1.X - b2.X) < Epsilon;
        if (isVertical && isVertical2)
        {
            if (MathF.Abs(a1.X - b1.X) > Epsilon)
            {
                return false;
            }

            var ys = new[] { a1, a2, b1, b2 };
            Array.Sort(ys, (p1, p2) => p1.Y.CompareTo(p2.Y));
            overlapStart = ys[1];
            overlapEnd = ys[2];
            // A zero-length result, as when segments only meet end to end, counts as no overlap.
            return overlapEnd.Y - overlapStart.Y > Epsilon;
        }

        bool isHorizontal = MathF.Abs(a1.Y - a2.Y) < Epsilon;
        bool isHorizontal2 = MathF.Abs(b1.Y - b2.Y) < Epsilon;
        if (isHorizontal && isHorizontal2)
        {
            if (MathF.Abs(a1.Y - b1.Y) > Epsilon)
            {
                return false;
            }

            var xs = new[] { a1, a2, b1, b2 };
            Array.Sort(xs, (p1, p2) => p1.X.CompareTo(p2.X));
            overlapStart = xs[1];
            overlapEnd = xs[2];
            return overlapEnd.X - overlapStart.X > Epsilon;
        }

        // General case: sort by X, or by Y when X ties within Epsilon, then accept the middle pair
        // when one of its points lies on each segment.
        var all = new[] { a1, a2, b1, b2 };
        Array.Sort(all, (p1, p2) => MathF.Abs(p1.X - p2.X) > Epsilon ? p1.X.CompareTo(p2.X) : p1.Y.CompareTo(p2.Y));
        overlapStart = all[1];
        overlapEnd = all[2];
        if (Vector2.Distance(overlapStart, overlapEnd) < Epsilon)
        {
            return false;
        }

        var startOnA = IsPointOnSegment(overlapStart, a1, a2);
        var endOnA = IsPointOnSegment(overlapEnd, a1, a2);
        var startOnB = IsPointOnSegment(overlapStart, b1, b2);
        var endOnB = IsPointOnSegment(overlapEnd, b1, b2);
        return startOnA && endOnB || endOnA && startOnB;
    }

    private static bool IsPointOnSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        // Range test on both axes widened by Epsilon, plus a cross-product collinearity check.
        return MathF.Min(a.X, b.X) - Epsilon <= p.X && p.X <= MathF.Max(a.X, b.X) + Epsilon &&
               MathF.Min(a.Y, b.Y) - Epsilon <= p.Y && p.Y <= MathF.Max(a.Y, b.Y) + Epsilon &&
               IsCollinearPoint(a, b, p);
    }

    private static bool IsCollinearPoint(Vector2 a, Vector2 b, Vector2 c)
    {
        return MathF.Abs((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) < Epsilon;
    }

    /// <summary>
    /// Measures the point along the axis where the segment spans more. Example: start (0,0), end
    /// (4,1), point (2,0.5): |dx| 4 &gt; |dy| 1, so the result is 2/4 = 0.5; the divisor becomes 1
    /// only when both extents are zero.
    /// </summary>
    private static float GetSegmentParameter(Vector2 start, Vector2 end, Vector2 point)
    {
        var dx = end.X - start.X;
        var dy = end.Y - start.Y;
        return MathF.Abs(dx) > MathF.Abs(dy)
            ? (point.X - start.X) / (dx == 0 ? 1 : dx)
            : (point.Y - start.Y) / (dy == 0 ? 1 : dy);
    }

    private static void FindCollinearOverlaps(List<ProjectedEdge> edges, ConcurrentDictionary<Vector2, ConcurrentBag<(ProjectedEdge Edge, float T)>> intersectionDict)
    {
        // Edges with equal LineKey values are grouped; only groups of two or more are checked for
        // overlaps.
        var lineGroups = new Dictionary<LineKey, List<ProjectedEdge>>();
        foreach (var edge in edges)
        {
            var key = edge.LineKey;
            if (!lineGroups.TryGetValue(key, out var group))
            {
                group = [];
                lineGroups[key] = group;
            }

            group.Add(edge);
        }

        foreach (var group in lineGroups.Values)
        {
            if (group.Count < 2)
            {
                continue;
            }

            var items = new List<(float minParam, float maxParam, ProjectedEdge edge, Vector2 start, Vector2 end)>();
            foreach (var edge in group)
            {
                float minT = 0f, maxT = 1f;
                var start = edge.Start;
                var end = edge.End;
                if (maxT < minT)
                {
                    (minT, maxT) = (maxT, minT);
                    (start, end) = (end, start);
                }

                items.Add((minT, maxT, edge, start, end));
            }

            items.Sort((a, b) => a.start.X != b.start.X ? a.start.X.CompareTo(b.start.X) : a.start.Y.CompareTo(b.start.Y));
            var active = new List<(float maxT, ProjectedEdge edge, Vector2 start, Vector2 end)>();
            foreach (var curr in items)
            {
                active.RemoveAll(x => x.maxT < curr.minParam - Epsilon);
                // Each edge is tested only against edges added to the active list before it, so a
                // pair in a group is checked at most once.
                foreach (var act in active)
                {
                    if (!TryGetCollinearOverlap(curr.start, curr.end, act.start, act.end, out var overlapStart, out var overlapEnd))
                    {
                        continue;
                    }

                    foreach (var pt in new[] { overlapStart, overlapEnd })
                    {
                        var t1 = GetSegmentParameter(curr.start, curr.end, pt);
                        var t2 = GetSegmentParameter(act.start, act.end, pt);
                        // Overlap ends outside either edge's [0,1] range, widened by Epsilon, are
                        // not recorded.
                        if (t1 < -Epsilon || t1 > 1 + Epsilon || t2 < -Epsilon || t2 > 1 + Epsilon)
                        {
                            continue;
                        }

                        var bag = intersectionDict.GetOrAdd(pt, _ => new ConcurrentBag<(ProjectedEdge, float)>());
                        bag.Add((curr.edge, t1));
                        bag.Add((act.edge, t2));
                    }
                }

                active.Add((curr.maxParam, curr.edge, curr.start, curr.end));
            }
        }
    }

    /// <summary>
    /// One endpoint of an edge, at which the sweep starts or stops tracking that edge.
    /// </summary>
    private sealed class Event(float y, float x, EventType type, ProjectedEdge edge)
    {
        public float Y { get; } = y;
        public float X { get; } = x;
        public EventType Type { get; } = type;

        public ProjectedEdge Edge { get; } = edge;
    }

    private enum EventType
    {
        Start,
        End
    }

    /// <summary>
    /// R-tree over the bounding boxes of the active edges, used to find candidate edges near a new
    /// one; a leaf splits once it holds more than MaxEntries edges.
    /// </summary>
    private sealed class RTree
    {
        private const int MaxEntries = 8;
        private Node _root = new Node { IsLeaf = true };

        public void Insert(ProjectedEdge edge)
        {
            var bbox = BoundingBox.FromEdge(edge);
            Insert(_root, edge, bbox);
        }

        private Node? Insert(Node node, ProjectedEdge edge, BoundingBox bbox)
        {
            if (node.IsLeaf)
            {
                node.Edges.Add(edge);
                node.BBox = node.BBox.IsValid ? node.BBox.Union(bbox) : bbox;
                if (node.Edges.Count > MaxEntries)
                {
                    return Split(node);
                }
            }
            else
            {
                // Picks the child whose box grows least in area when this edge's box is added.
                // Example: a child of area 4 growing to 6 and one of area 9 growing to 10 give
                // enlargements 2 and 1, so the second is chosen.
                var best = node.Children[0];
                var bestArea = best.BBox.Union(bbox).Area - best.BBox.Area;
                foreach (var child in node.Children)
                {
                    var newArea = child.BBox.Union(bbox).Area - child.BBox.Area;
                    if (newArea < bestArea)
                    {
                        bestArea = newArea;
                        best = child;
                    }
                }

                // A child that split hands back its new sibling, which is attached here.
                var sibling = Insert(best, edge, bbox);
                if (sibling != null)
                {
                    node.Children.Add(sibling);
                }

                node.BBox = node.BBox.Union(bbox);
            }

            return null;
        }

        /// <summary>
        /// Moves the upper half of the edges to a new node; with 9 edges mid is 4, so 4 stay and 5
        /// move. When the root splits, a new inner root takes both halves and null is returned;
        /// otherwise the parent attaches the returned node.
        /// </summary>
        private Node? Split(Node node)
        {
            var newNode = new Node { IsLeaf = node.IsLeaf };
            var mid = node.Edges.Count / 2;
            newNode.Edges.AddRange(node.Edges.GetRange(mid, node.Edges.Count - mid));
            node.Edges.RemoveRange(mid, node.Edges.Count - mid);
            node.BBox = BoundingBox.FromEdges(node.Edges);
            newNode.BBox = BoundingBox.FromEdges(newNode.Edges);

            if (node == _root)
            {
                var newRoot = new Node { IsLeaf = false };
                newRoot.Children.Add(node);
                newRoot.Children.Add(newNode);
                newRoot.BBox = node.BBox.Union(newNode.BBox);
                _root = newRoot;
                return null;
            }

            return newNode;
        }

        public void Remove(ProjectedEdge edge)
        {
            Remove(_root, edge);
        }

        private bool Remove(Node node, ProjectedEdge edge)
        {
            if (node.IsLeaf)
            {
                // Removal matches the edge using the list's equality.
                var removed = node.Edges.Remove(edge);
                if (removed)
                {
                    // An emptied leaf gets the inverted box from FromEdges, which Intersects
                    // reports as disjoint from every box, so Search skips it.
                    node.BBox = BoundingBox.FromEdges(node.Edges);
                }

                return removed;
            }

            foreach (var child in node.Children)
            {
                if (Remove(child, edge))
                {
                    // Starts from the box of the inner node's own edge list, which is the inverted
                    // box when that list is empty, then unions every child's box.
                    var childBox = BoundingBox.FromEdges(node.Edges);
                    foreach (var c in node.Children)
                    {
                        childBox = childBox.Union(c.BBox);
                    }

                    node.BBox = childBox;
                    return true;
                }
            }

            return false;
        }

        public List<ProjectedEdge> Search(BoundingBox bbox)
        {
            var result = new List<ProjectedEdge>();
            Search(_root, bbox, result);
            return result;
        }

        private void Search(Node node, BoundingBox bbox, List<ProjectedEdge> result)
        {
            // Subtrees whose box misses the query are pruned; in a leaf each edge's own box is
            // tested against the query.
            if (!node.BBox.Intersects(bbox))
            {
                return;
            }

            if (node.IsLeaf)
            {
                foreach (var edge in node.Edges)
                {
                    if (BoundingBox.FromEdge(edge).Intersects(bbox))
                    {
                        result.Add(edge);
                    }
                }
            }
            else
            {
                foreach (var child in node.Children)
                {
                    Search(child, bbox, result);
                }
            }
        }

        private sealed class Node
        {
            public BoundingBox BBox;
            public List<ProjectedEdge> Edges = [];
            public bool IsLeaf;
            public List<Node> Children = [];
        }
    }

    private readonly struct BoundingBox(float minX, float minY, float maxX, float maxY) : IEquatable<BoundingBox>
    {
        public readonly float MinX = minX;
        public readonly float MinY = minY;
        public readonly float MaxX = maxX;
        public readonly float MaxY = maxY;
        /// <summary>
        /// False for the inverted box that FromEdges returns for an empty list.
        /// </summary>
        public bool IsValid => MinX <= MaxX && MinY <= MaxY;

        public static BoundingBox FromEdge(ProjectedEdge e)
        {
            var minX = MathF.Min(e.Start.X, e.End.X);
            var minY = MathF.Min(e.Start.Y, e.End.Y);
            var maxX = MathF.Max(e.Start.X, e.End.X);
            var maxY = MathF.Max(e.Start.Y, e.End.Y);
            return new BoundingBox(minX, minY, maxX, maxY);
        }

        public static BoundingBox FromEdges(List<ProjectedEdge> edges)
        {
            if (edges.Count == 0)
            {
                // Mins at float.MaxValue and maxes at float.MinValue form an inverted box that
                // Union leaves unchanged and that intersects no box.
                return new BoundingBox(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
            }

            var minX = float.MaxValue;
            var minY = float.MaxValue;
            var maxX = float.MinValue;
            var maxY = float.MinValue;
            foreach (var e in edges)
            {
                minX = MathF.Min(minX, MathF.Min(e.Start.X, e.End.X));
                minY = MathF.Min(minY, MathF.Min(e.Start.Y, e.End.Y));
                maxX = MathF.Max(maxX, MathF.Max(e.Start.X, e.End.X));
                maxY = MathF.Max(maxY, MathF.Max(e.Start.Y, e.End.Y));
            }

            return new BoundingBox(minX, minY, maxX, maxY);
        }

        public BoundingBox Union(BoundingBox other)
        {
            return new BoundingBox(
                MathF.Min(MinX, other.MinX),
                MathF.Min(MinY, other.MinY),
                MathF.Max(MaxX, other.MaxX),
                MathF.Max(MaxY, other.MaxY)
            );
        }

        /// <summary>
        /// Used by insertion to measure how much a child's box grows when an edge is added.
        /// </summary>
        public float Area => (MaxX - MinX) * (MaxY - MinY);

        /// <summary>
        /// Closed-interval overlap on both axes, so boxes that only share a side or corner count as
        /// intersecting.
        /// </summary>
        public bool Intersects(BoundingBox other)
        {
            return MaxX >= other.MinX && MinX <= other.MaxX &&
                   MaxY >= other.MinY && MinY <= other.MaxY;
        }
    }
}
