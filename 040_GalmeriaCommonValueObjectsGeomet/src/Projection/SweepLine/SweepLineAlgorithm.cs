/*
 * Finds where 2D projected edges cross or overlap each other and returns, for each edge that meets
 * another, the set of parameters along it (0 at Start, 1 at End) where that happens. A first pass
 * groups edges by LineKey and sweeps each group along its dominant axis to record the ends of
 * collinear overlaps. A second pass sweeps events in increasing Y, keeping the currently crossed
 * edges in an R-tree. Each edge that starts is tested against the active edges and against the
 * other edges starting at the same Y. Both passes add to one shared edge-to-parameter dictionary,
 * and the result is built from that dictionary.
 */
using Galmeria.Collections;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using static Galmeria.Extensions.DictionaryExtensions;
using System.Numerics;
using System.Collections.Generic;
using Galmeria.StructLinq;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

internal sealed class SweepLineAlgorithm:IIntersectionFinder
{
    /// <summary>
    /// One endpoint of an edge placed on the sweep; each edge yields one Start at its lower point
    /// and one End at its upper point.
    /// </summary>
    private sealed class Event
    {
        public float Y { get; }
        public float X { get; }
        public EventType Type { get; }
        public ProjectedEdge Edge { get; }

        public Event(float y, float x, EventType type, ProjectedEdge edge)
        {
            Y = y;
            X = x;
            Type = type;
            Edge = edge;
        }
    }

    /// <summary>
    /// Start is declared before End so that, when two events share a point, the enum comparison in
    /// the sort puts the Start first.
    /// </summary>
    private enum EventType
    {
        Start,
        End
    }

    /// <summary>
    /// Absolute tolerance in coordinate units, not scaled by edge length; it is used for the
    /// parallel test, the accepted parameter range, batching of equal Y values and the collinear
    /// checks.
    /// </summary>
    private const float Epsilon = 1e-7f;

    public IReadOnlyList<(ProjectedEdge Projection, HashSet<float> IntersectionParams)> FindIntersections(
        ReadOnlyList<ProjectedEdge> edges, CancellationToken cancellationToken = default)
    {
        // Empty input returns an empty list before any index or dictionary is built.
        if(edges.Count == 0)
            return [];

        var events = new List<Event>(edges.Count * 2);
        foreach(var edge in edges)
        {
            // The lower-Y endpoint becomes the Start event; on a horizontal edge the smaller X
            // wins, so (3,2)-(1,2) starts at (1,2).
            var startFirst = edge.Start.Y < edge.End.Y || (edge.Start.Y == edge.End.Y && edge.Start.X <= edge.End.X);
            var first = startFirst ? edge.Start : edge.End;
            var last = startFirst ? edge.End : edge.Start;
            events.Add(new Event(first.Y, first.X, EventType.Start, edge));
            events.Add(new Event(last.Y, last.X, EventType.End, edge));
        }

        // Orders by Y, then X, then type, so the loop can take events in batches of equal Y and an
        // edge's Start precedes its End even when both share a point.
        events.Sort((a, b) => {
            int yCompare = a.Y.CompareTo(b.Y);
            if(yCompare != 0)
                return yCompare;

            int xCompare = a.X.CompareTo(b.X);
            if(xCompare != 0)
                return xCompare;

            return a.Type.CompareTo(b.Type);
        });


        // Holds the edges that span the current sweep Y; Step 3 inserts them at their Start and
        // removes them at their End.
        ISpatialIndex activeEdgeIndex = new RTree();
        // Maps each edge to the distinct parameters, in its Start-to-End direction, where it meets
        // another edge; every pass adds to it.
        var edgeParamsMap = new Dictionary<ProjectedEdge, HashSet<float>>();

        // Collinear overlaps are recorded in their own pass first, because the sweep below skips
        // pairs on the same line or with parallel directions.
        FindCollinearOverlaps(edges, edgeParamsMap);

        for(int i = 0; i < events.Count;)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A batch is every following event whose Y lies within Epsilon of the batch's first Y;
            // the list is sorted, so these events are contiguous and i jumps to j afterwards.
            float currentY = events[i].Y;
            int j = i;
            while(j < events.Count && Math.Abs(events[j].Y - currentY) < Epsilon)
                j++;

            var currentEvents = events.GetRange(i, j - i);
            // Only Start events are tested: a crossing is found when the later-starting edge
            // arrives, or in Step 2 when both edges start in the same batch.
            var startEvents = currentEvents.Where(e => e.Type == EventType.Start).ToList();

            // Step 1: find intersections of new edges with others in RTree
            foreach(Event evt in startEvents)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Runs before Step 3, so edges ending at this Y are still in the index and are
                // tested, while edges starting in this batch are not there yet.
                IntersectWithActive(evt, activeEdgeIndex, edgeParamsMap);
            }

            // Step 2: find intersections of new edges with each other
            for(int e1 = 0; e1 < startEvents.Count; e1++)
            {
                for(int e2 = e1 + 1; e2 < startEvents.Count; e2++)
                {
                    ProjectedEdge edge1 = startEvents[e1].Edge;
                    ProjectedEdge edge2 = startEvents[e2].Edge;

                    // Skip collinear edges - will be handled in FindCollinearOverlaps
                    if(IsCollinear(edge1, edge2))
                        continue;

                    // Edges that start in the same batch are not yet in the R-tree, so each pair
                    // is tested directly here.
                    Vector2? intersection = GetIntersection(edge1, edge2, out float t1, out float t2);

                    if(intersection.HasValue)
                    {
                        // Only strictly interior parameters are kept, so touching at an endpoint
                        // adds nothing, even though GetIntersection accepts values up to Epsilon
                        // outside [0, 1].
                        if(t1 > 0 && t1 < 1)
                            edgeParamsMap.GetOrAdd(edge1, () => new()).Add(t1);

                        if(t2 > 0 && t2 < 1)
                            edgeParamsMap.GetOrAdd(edge2, () => new()).Add(t2);
                    }
                }
            }

            // Step 3: apply changes to RTree
            foreach(Event evt in currentEvents)
            {
                switch(evt.Type)
                {
                    case EventType.Start:
                        // An edge whose two events fall in one batch, such as a horizontal edge,
                        // is inserted and then removed in this step, because its Start sorts
                        // before its End.
                        activeEdgeIndex.Insert(evt.Edge);
                        break;
                    case EventType.End:
                        activeEdgeIndex.Remove(evt.Edge);
                        break;
                }
            }

            i = j;
        }

        // Each edge with at least one recorded parameter appears once, and edges that met nothing
        // are left out.
        var result = new List<(ProjectedEdge, HashSet<float>)>(edgeParamsMap.Count);
        foreach(var kvp in edgeParamsMap)
        {
            result.Add((kvp.Key, kvp.Value));
        }
        return result;
    }

    /// <summary>
    /// Queries the R-tree with the new edge's bounding box, so only active edges whose boxes meet
    /// it are tested, and records interior parameters on both edges.
    /// </summary>
    private static void IntersectWithActive(Event evt, ISpatialIndex activeEdgeIndex, Dictionary<ProjectedEdge, HashSet<float>> edgeParamsMap)
    {
        ProjectedEdge edge = evt.Edge;
        BoundingBox searchBox = BoundingBox.FromEdge(edge);

        // The edge and the map are passed to Search as a state tuple and unpacked inside the
        // callback.
        activeEdgeIndex.Search(searchBox, (context, active) => {
            var (edge, edgeParamsMap) = context;

            LineKey keyEdge = edge.LineKey;
            LineKey keyActive = active.LineKey;

            // Edges that share a LineKey are skipped here because FindCollinearOverlaps has
            // already handled them.
            if(keyEdge.Equals(keyActive))
                return;

            Vector2? intersection = GetIntersection(edge, active, out float edgeT, out float activeT);

            if(intersection.HasValue)
            {
                if(edgeT > 0 && edgeT < 1)
                    edgeParamsMap.GetOrAdd(edge, () => new()).Add(edgeT);

                if(activeT > 0 && activeT < 1)
                    edgeParamsMap.GetOrAdd(active, () => new()).Add(activeT);
            }
        }, (edge, edgeParamsMap));
    }

    /// <summary>
    /// Solves a.Start + tA·dirA = b.Start + tB·dirB with 2D cross products, where det is dirA×dirB.
    /// Example: a (0,0)-(2,0) and b (1,-1)-(1,1) give dirA (2,0), dirB (0,2), det 4 and diff
    /// (1,-1). Then tA = (1·2 − (−1)·0)/4 = 0.5 and tB = (1·0 − (−1)·2)/4 = 0.5, giving the point
    /// (1,0).
    /// </summary>
    private static Vector2? GetIntersection(ProjectedEdge a, ProjectedEdge b, out float tA, out float tB)
    {
        // Both outputs stay NaN whenever null is returned.
        tA = tB = float.NaN;

        Vector2 dirA = a.End - a.Start;
        Vector2 dirB = b.End - b.Start;
        float det = dirA.X * dirB.Y - dirA.Y * dirB.X;

        if(Math.Abs(det) < Epsilon)
            return null; // Parallel or collinear

        Vector2 diff = b.Start - a.Start;
        float paramA = (diff.X * dirB.Y - diff.Y * dirB.X) / det;
        float paramB = (diff.X * dirA.Y - diff.Y * dirA.X) / det;

        // Check if intersection is within both segments
        float bias = 1 + Epsilon;
        // Parameters up to Epsilon outside [0, 1] still count as a hit, and callers then apply
        // their own range.
        if(paramA < -Epsilon || paramA > bias || paramB < -Epsilon || paramB > bias)
            return null;

        tA = paramA;
        tB = paramB;
        return a.Start + paramA * dirA;
    }

    /// <summary>
    /// Tests only whether the direction vectors are parallel, through their cross product, so
    /// parallel edges on different lines also return true.
    /// </summary>
    private static bool IsCollinear(ProjectedEdge a, ProjectedEdge b)
    {
        Vector2 dirA = a.End - a.Start;
        Vector2 dirB = b.End - b.Start;

        float cross = dirA.X * dirB.Y - dirA.Y * dirB.X;
        return Math.Abs(cross) < Epsilon;
    }

    /// <summary>
    /// Takes the middle two of the four endpoints, ordered along the line, as the candidate
    /// overlap. Vertical and horizontal pairs first check that they share that line and then sort
    /// by one coordinate. Other pairs sort by X, with Y as the tie-break. Example: vertical a
    /// (0,0)-(0,3) and b (0,2)-(0,5) sort the Ys as 0,2,3,5, giving (0,2)-(0,3).
    /// </summary>
    private static unsafe bool TryGetCollinearOverlap(
        Vector2 a1, Vector2 a2,
        Vector2 b1, Vector2 b2,
        out Vector2 overlapStart, out Vector2 overlapEnd)
    {
        overlapStart = default;
        overlapEnd = default;

        bool isVerticalA = Math.Abs(a1.X - a2.X) < Epsilon;
        bool isVerticalB = Math.Abs(b1.X - b2.X) < Epsilon;

        if(isVerticalA && isVerticalB)
        {
            if(Math.Abs(a1.X - b1.X) > Epsilon)
                return false;

            Span<Vector2> points =
            [
                a1, a2,
                b1, b2
            ];
            points.Sort((p1, p2) => p1.Y.CompareTo(p2.Y));
            overlapStart = points[1];
            overlapEnd = points[2];

            // The candidate must be longer than Epsilon, so segments that only share an endpoint
            // give zero length and return false.
            return overlapEnd.Y - overlapStart.Y > Epsilon;
        }

        bool isHorizontalA = Math.Abs(a1.Y - a2.Y) < Epsilon;
        bool isHorizontalB = Math.Abs(b1.Y - b2.Y) < Epsilon;

        if(isHorizontalA && isHorizontalB)
        {
            if(Math.Abs(a1.Y - b1.Y) > Epsilon)
                return false;

            Span<Vector2> points =
            [
                a1, a2,
                b1, b2
            ];
            points.Sort((p1, p2) => p1.X.CompareTo(p2.X));
            overlapStart = points[1];
            overlapEnd = points[2];

            return overlapEnd.X - overlapStart.X > Epsilon;
        }

        Span<Vector2> sortedPoints =
        [
            a1, a2,
            b1, b2
        ];
        sortedPoints.Sort((p1, p2) => Math.Abs(p1.X - p2.X) > Epsilon
            ? p1.X.CompareTo(p2.X)
            : p1.Y.CompareTo(p2.Y));

        overlapStart = sortedPoints[1];
        overlapEnd = sortedPoints[2];

        if(Vector2.Distance(overlapStart, overlapEnd) < Epsilon)
            return false;

        // In the general case the candidate must lie on the segments, with one end on A and the
        // other on B.
        bool startOnA = IsPointOnSegment(overlapStart, a1, a2);
        bool endOnA = IsPointOnSegment(overlapEnd, a1, a2);
        bool startOnB = IsPointOnSegment(overlapStart, b1, b2);
        bool endOnB = IsPointOnSegment(overlapEnd, b1, b2);

        return (startOnA && endOnB) || (endOnA && startOnB);
    }

    /// <summary>
    /// Accepts p when it is inside the segment's bounding box widened by Epsilon and is collinear
    /// with a and b.
    /// </summary>
    private static bool IsPointOnSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        return Math.Min(a.X, b.X) - Epsilon <= p.X && p.X <= Math.Max(a.X, b.X) + Epsilon &&
               Math.Min(a.Y, b.Y) - Epsilon <= p.Y && p.Y <= Math.Max(a.Y, b.Y) + Epsilon &&
               IsCollinearPoint(a, b, p);
    }

    private static bool IsCollinearPoint(Vector2 a, Vector2 b, Vector2 c)
    {
        // The cross product of (b−a) and (c−a) equals the segment length times c's distance from
        // the line, so the fixed Epsilon allows less distance on longer segments.
        return Math.Abs((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) < Epsilon;
    }

    // Get parameter on segment of a point between two points in one coordinate
    private static float GetSegmentParameter(Vector2 start, Vector2 end, Vector2 point)
    {
        float dx = end.X - start.X;
        float dy = end.Y - start.Y;

        // Divides along the axis on which the edge changes most. Example: start (0,0), end (4,1)
        // and point (2,0.5) give dx 4 over dy 1, so t = 2/4 = 0.5.
        if(Math.Abs(dx) > Math.Abs(dy))
        {
            return (point.X - start.X) / (dx == 0 ? 1 : dx);
        }
        else
        {
            // A zero-length edge lands here with dy 0 and divides by 1, so it returns the raw Y
            // offset.
            return (point.Y - start.Y) / (dy == 0 ? 1 : dy);
        }
    }

    /// <summary>
    /// Groups edges by LineKey and runs a one-dimensional sweep in each group of two or more. For
    /// each overlapping pair, both overlap ends are converted to parameters on both edges and
    /// stored, with 0 and 1 accepted within Epsilon.
    /// </summary>
    private static void FindCollinearOverlaps(ReadOnlyList<ProjectedEdge> edges,
        Dictionary<ProjectedEdge, HashSet<float>> edgeParamsMap)
    {
        var collinearGroups = new Dictionary<LineKey, List<ProjectedEdge>>();

        // Group edges by lines
        foreach(ProjectedEdge edge in edges)
        {
            LineKey key = edge.LineKey;

            if(!collinearGroups.TryGetValue(key, out List<ProjectedEdge>? group))
            {
                group = [];
                collinearGroups[key] = group;
            }

            group.Add(edge);
        }

        // Process each group of collinear edges
        foreach(List<ProjectedEdge> group in collinearGroups.Values)
        {
            if(group.Count < 2)
                continue; // Need at least 2 edges to find overlaps

            var projectedOnMain = new List<(float start, float end, ProjectedEdge edge, Vector2 p1, Vector2 p2)>();

            // Select main axis for projection
            foreach(ProjectedEdge edge in group)
            {
                Vector2 p1 = edge.Start, p2 = edge.End;

                Vector2 start = p1;
                Vector2 end = p2;
                // Each edge picks its dominant axis and is oriented so its start coordinate is not
                // greater than its end; for example, (5,1)-(2,0) becomes start 2 and end 5 on X.
                bool isHorizontal = Math.Abs(p2.X - p1.X) > Math.Abs(p2.Y - p1.Y);

                if(isHorizontal ? p2.X < p1.X : p2.Y < p1.Y)
                    (start, end) = (end, start);

                projectedOnMain.Add((isHorizontal ? start.X : start.Y,
                    isHorizontal ? end.X : end.Y,
                    edge, start, end));
            }

            // Sort by the beginning of the main axis
            projectedOnMain.Sort((a, b) => a.start.CompareTo(b.start));

            // Edges already visited whose range may still reach later edges, together with their
            // end coordinate used for pruning.
            var active = new List<(float end, ProjectedEdge edge, Vector2 p1, Vector2 p2)>();
            foreach(var curr in projectedOnMain)
            {
                // Remove already ended edges from consideration
                active.RemoveAll(x => x.end < curr.start - Epsilon);

                // Check overlap with all active edges
                foreach(var (_, edge, _, _) in active)
                {
                    // Every edge still in active began no later than curr and ends no earlier than
                    // curr.start − Epsilon, so their ranges on the main axis meet; the overlap
                    // test uses the original, unoriented endpoints.
                    if(TryGetCollinearOverlap(curr.edge.Start, curr.edge.End, edge.Start, edge.End,
                            out Vector2 overlapStart, out Vector2 overlapEnd))
                    {
                        // Save intersection parameters for both edges
                        foreach(Vector2 p in ElementsEnumerable.Create(overlapStart, overlapEnd))
                        {
                            // Parameter for current edge
                            float t1 = GetSegmentParameter(curr.edge.Start, curr.edge.End, p);
                            // Unlike the sweep, this range includes endpoints within Epsilon, so 0
                            // and 1 can be recorded when an edge's end lies inside the overlap.
                            if(t1 >= -Epsilon && t1 <= 1 + Epsilon)
                                edgeParamsMap.GetOrAdd(curr.edge, () => new()).Add(t1);

                            // Parameter for edge from active
                            float t2 = GetSegmentParameter(edge.Start, edge.End, p);
                            if(t2 >= -Epsilon && t2 <= 1 + Epsilon)
                                edgeParamsMap.GetOrAdd(edge, () => new())
                                    .Add(t2);
                        }
                    }
                }

                // Add current edge to active ones
                active.Add((curr.end, curr.edge, curr.p1, curr.p2));

                // Keep active edges sorted by end point
                active.Sort((a, b) => a.end.CompareTo(b.end));
            }
        }
    }
}
