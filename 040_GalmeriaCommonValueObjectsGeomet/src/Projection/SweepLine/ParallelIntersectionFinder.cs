/*
 * Finds, for each projected edge, the parameters along it (0 at Start, 1 at End) where other edges
 * cross it or where collinear edges overlap it. Both public entry points check for empty input and
 * a valid overall bounding box, then call FindIntersectionsInternal. That method first records
 * collinear overlaps per LineKey group with a parallel sweep. It then buckets edges into a uniform
 * grid and tests the pairs in each cell in parallel, using scalar, AVX or Vector<T> code. Worker
 * threads write into rented per-thread arrays indexed by global edge index, and these are merged
 * under locks into one shared array of per-edge lists.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using System.Threading;
using System.Threading.Tasks;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;
/// <summary>
/// Holds no fields; every call works on arrays it allocates or rents, so concurrent calls share
/// only ArrayPool&lt;List&lt;float&gt;?&gt;.Shared.
/// </summary>
internal sealed class ParallelIntersectionFinder : IIntersectionFinder
{
    /// <summary>
    /// Returns the raw per-edge lists, indexed like edges; a slot stays null when nothing touches
    /// that edge, and a value can repeat when a pair is tested in several grid cells.
    /// </summary>
    public Intersections FindIntersectionsEnumerable(ReadOnlyList<ProjectedEdge> edges, CancellationToken cancellationToken = default)
    {
        int edgesCount = edges.Count;
        if (edgesCount == 0)
        {
            return new Intersections(edges.AsReadOnly(), Array.Empty<List<float>>());
        }
        BoundingBox bbox = BoundingBox.FromEdges(edges);
        // An invalid overall box returns no results at all, not even collinear overlaps.
        if (!bbox.IsValid)
        {
            return new Intersections(edges.AsReadOnly(), Array.Empty<List<float>>());
        }
        List<float>?[] results = FindIntersectionsInternal(edges, edgesCount, bbox);
        return new Intersections(edges.AsReadOnly(), results);
    }
    /// <summary>
    /// Unlike FindIntersectionsEnumerable, only edges with at least one parameter appear, and exact
    /// repeats are folded by a HashSet.
    /// </summary>
    public IReadOnlyList<(ProjectedEdge Edge, HashSet<float> Intersections)> FindIntersections(ReadOnlyList<ProjectedEdge> edges, CancellationToken cancellationToken = default)
    {
        int edgesCount = edges.Count;
        if (edgesCount == 0)
        {
            return Array.Empty<(ProjectedEdge, HashSet<float>)>();
        }
        BoundingBox bbox = BoundingBox.FromEdges(edges);
        if (!bbox.IsValid)
        {
            return Array.Empty<(ProjectedEdge, HashSet<float>)>();
        }
        List<float>?[] results = FindIntersectionsInternal(edges, edgesCount, bbox);
        return ConvertToFinalResult(edges, results);
    }
    /// <summary>
    /// Collinear overlaps are written first, and crossing parameters are then appended to the same
    /// per-edge lists, so each list can mix both kinds.
    /// </summary>
    private static List<float>?[] FindIntersectionsInternal(ReadOnlyList<ProjectedEdge> edges, int edgesCount, BoundingBox bbox)
    {
        List<float>?[] edgeParams = new List<float>?[edgesCount];
        FindCollinearOverlaps(edges.AsReadOnly(), edgeParams);
        // Despite its name, this accumulates the total length of all edges, which is averaged
        // below.
        float maxLen = 0;
        for (int i = 0; i < edgesCount; i++)
        {
            ProjectedEdge edge = edges[i];
            maxLen += Vector2.Distance(edge.Start, edge.End);
        }
        float avgLen = edgesCount > 0 ? maxLen / edgesCount : 0;
        // Example: 4 edges totalling 40 units give an average of 10 and cells of 15; a box 100
        // wide then gets ceil(100/15) = 7 columns, each 100/7 ≈ 14.29 wide.
        float cellSize = avgLen * 1.5f;
        // Zero-length or near-zero edges give no usable cell size, so every pair is tested
        // directly.
        if (cellSize < 1e-7f)
        {
            BruteForce(edges, edgeParams);
            return edgeParams;
        }
        // Both counts are clamped to 1..1024; a box of width 0 gives ceil(0) = 0 columns, which is
        // clamped to 1 and then leaves actualCellSize at 0.
        int cellsX = Math.Clamp((int)Math.Ceiling((bbox.MaxX - bbox.MinX) / cellSize), 1, 1024);
        int cellsY = Math.Clamp((int)Math.Ceiling((bbox.MaxY - bbox.MinY) / cellSize), 1, 1024);
        float actualCellSize = (bbox.MaxX - bbox.MinX) / cellsX;
        float actualCellSizeY = (bbox.MaxY - bbox.MinY) / cellsY;
        // A flat box (all points on one vertical or horizontal line) cannot be divided by a zero
        // cell size, so this case falls back to testing every pair.
        if (actualCellSize < 1e-7f || actualCellSizeY < 1e-7f)
        {
            BruteForce(edges, edgeParams);
            return edgeParams;
        }
        int totalCells = cellsX * cellsY;
        // Each cell lists the indices of edges whose bounding box touches it, stored column-major
        // at cx * cellsY + cy.
        List<int>?[] cells = new List<int>[totalCells];
        for (int i = 0; i < edgesCount; i++)
        {
            BoundingBox bb = edges[i].BoundingBox;
            // An edge reaching bbox.MaxX maps to index cellsX, one past the last column, and the
            // clamp pulls it back into the last cell.
            int startCx = Math.Clamp((int)((bb.MinX - bbox.MinX) / actualCellSize), 0, cellsX - 1);
            int endCx = Math.Clamp((int)((bb.MaxX - bbox.MinX) / actualCellSize), 0, cellsX - 1);
            int startCy = Math.Clamp((int)((bb.MinY - bbox.MinY) / actualCellSizeY), 0, cellsY - 1);
            int endCy = Math.Clamp((int)((bb.MaxY - bbox.MinY) / actualCellSizeY), 0, cellsY - 1);
            // An edge is added to every cell its box covers, so a pair sharing several cells is
            // tested in each of them.
            for (int cx = startCx; cx <= endCx; cx++)
            {
                for (int cy = startCy; cy <= endCy; cy++)
                {
                    int cellIndex = cx * cellsY + cy;
                    cells[cellIndex] ??= new List<int>();
                    cells[cellIndex]!.Add(i);
                }
            }
        }
        CellSoAEdges[] cellSoAs = new CellSoAEdges[totalCells];
        for (int i = 0; i < totalCells; i++)
        {
            // Cells with fewer than two edges have no pair to test and stay null in cellSoAs.
            if (cells[i]?.Count >= 2)
            {
                cellSoAs[i] = new CellSoAEdges(cells[i]!, edges);
            }
        }
        var pool = ArrayPool<List<float>?>.Shared;
        ProcessIntersectionsCpu(cellSoAs, pool, edgesCount, edgeParams);
        return edgeParams;
    }
    private static void ProcessIntersectionsCpu(CellSoAEdges?[] cellSoAs, ArrayPool<List<float>?> pool, int edgesCount, List<float>?[] edgeParams)
    {
        // Splits the cell indices into contiguous ranges, so each task handles a batch of cells
        // rather than one cell at a time.
        var partitioner = Partitioner.Create(0, cellSoAs.Length);
        // Each worker rents its own array of at least edgesCount slots and writes to it without
        // locks. A rented slot may already hold an emptied list from an earlier rental, which the
        // ??= checks then reuse.
        Parallel.ForEach(partitioner, () => pool.Rent(edgesCount), (batch, _, local) =>
        {
            for (int i = batch.Item1; i < batch.Item2; i++)
            {
                CellSoAEdges? cell = cellSoAs[i];
                if (cell is null)
                {
                    continue;
                }
                // Cells with 32 or more edges use the vector paths; smaller cells use the plain
                // pairwise loop.
                if (cell.Count >= 32)
                {
                    ProcessCellSIMD(cell, local);
                }
                else
                {
                    ProcessCellScalar(cell, local);
                }
            }
            return local;
        }, (local) =>
        {
            // Merges one worker's results; only slots with entries are copied, so indices beyond
            // edgesCount in a larger rented array are not reached unless they hold values.
            for (int i = 0; i < local.Length; i++)
            {
                List<float>? list = local[i];
                if (list is { Count: > 0 })
                {
                    List<float> edgeParam = GetParams(edgeParams, i);
                    // Several workers can merge into the same edge at once, so each list is locked
                    // for its AddRange.
                    lock (edgeParam)
                    {
                        edgeParam.AddRange(list);
                    }
                    // Emptying the list before the array goes back to the pool keeps a later
                    // renter from seeing these values again.
                    list.Clear();
                }
            }
            pool.Return(local);
        });
    }
    
    /// <summary>
    /// Creates a list in a shared slot on first use; locking the whole array makes the null check
    /// and the store one step, so two threads cannot install two different lists for one edge.
    /// </summary>
    private static List<float> GetParams(List<float>?[] edges, int index)
    {
        lock (edges)
        {
            List<float>? edgeParams = edges[index];
            if (edgeParams is null)
            {
                edgeParams = new List<float>();
                edges[index] = edgeParams;
            }
            return edgeParams;
        }
    }
    /// <summary>
    /// Edges without parameters are dropped, and each kept list becomes a HashSet, which removes
    /// exact float repeats from multi-cell testing.
    /// </summary>
    private static List<(ProjectedEdge Edge, HashSet<float> Intersections)> ConvertToFinalResult(ReadOnlyList<ProjectedEdge> edges, List<float>?[] edgeParams)
    {
        List<(ProjectedEdge Edge, HashSet<float> Intersections)> results = new List<(ProjectedEdge, HashSet<float>)>(edges.Count);
        for (int i = 0; i < edges.Count; i++)
        {
            List<float>? intersections = edgeParams[i];
            if (intersections is { Count: > 0 })
            {
                results.Add((edges[i], intersections.ToHashSet()));
            }
        }
        return results;
    }
    /// <summary>
    /// Tests all n(n-1)/2 pairs on the calling thread, writing straight into edgeParams.
    /// </summary>
    private static void BruteForce(ReadOnlyList<ProjectedEdge> edges, List<float>?[] edgeParams)
    {
        var count = edges.Count;
        for (int i = 0; i < count; i++)
        {
            for (int j = i + 1; j < count; j++)
            {
                var edgeA = edges[i];
                var edgeB = edges[j];
                // Pairs on the same LineKey are left to FindCollinearOverlaps.
                if (edgeA.LineKey.Equals(edgeB.LineKey))
                {
                    continue;
                }
                var p = edgeA.End - edgeA.Start;
                var s = edgeB.End - edgeB.Start;
                // det is the 2D cross product of the two direction vectors; below 1e-7 the edges
                // count as parallel and yield no single crossing.
                float det = p.X * s.Y - p.Y * s.X;
                if (Math.Abs(det) < 1e-7f)
                    continue;
                var temp = edgeB.Start - edgeA.Start;
                float t = (temp.X * s.Y - temp.Y * s.X) / det;
                float u = (temp.X * p.Y - temp.Y * p.X) / det;
                // The strict bounds drop crossings exactly at an endpoint of either edge, so edges
                // that only touch end to end record nothing.
                if (t <= 0 || t >= 1 || u <= 0 || u >= 1)
                    continue;
                edgeParams[i] ??= new List<float>();
                edgeParams[j] ??= new List<float>();
                edgeParams[i]!.Add(t);
                edgeParams[j]!.Add(u);
            }
        }
    }
    /// <summary>
    /// Same pair test as BruteForce, applied to the edges of one cell, with results stored by
    /// global edge index into the worker's local array.
    /// </summary>
    private static void ProcessCellScalar(CellSoAEdges cell, List<float>?[] edgeParams)
    {
        var count = cell.Count;
        for (int i = 0; i < count; i++)
        {
            var ax1 = cell.StartX[i]; var ay1 = cell.StartY[i];
            var ax2 = cell.EndX[i]; var ay2 = cell.EndY[i];

            var p = new Vector2(ax2 - ax1, ay2 - ay1);

            for (int j = i + 1; j < count; j++)
            {
                var bx1 = cell.StartX[j]; var by1 = cell.StartY[j];
                var bx2 = cell.EndX[j]; var by2 = cell.EndY[j];

                var s = new Vector2(bx2 - bx1, by2 - by1);

                float det = p.X * s.Y - p.Y * s.X;
                if (Math.Abs(det) < 1e-7f) continue;

                var tempX = bx1 - ax1;
                var tempY = by1 - ay1;

                // Example: A from (0,0) to (2,0) and B from (1,-1) to (1,1) give p = (2,0), s =
                // (0,2), det = 4 and temp = (1,-1), so t = 2/4 = 0.5 and u = 2/4 = 0.5, the
                // midpoint of both edges.
                float t = (tempX * s.Y - tempY * s.X) / det;
                float u = (tempX * p.Y - tempY * p.X) / det;

                if (t <= 0 || t >= 1 || u <= 0 || u >= 1)
                    continue;

                // Cell-local positions i and j are mapped back to indices in the full edge list.
                int edgeIndexA = cell.GlobalIndices[i];
                int edgeIndexB = cell.GlobalIndices[j];

                edgeParams[edgeIndexA] ??= new List<float>();
                edgeParams[edgeIndexB] ??= new List<float>();
                edgeParams[edgeIndexA]!.Add(t);
                edgeParams[edgeIndexB]!.Add(u);

            }
        }
    }
    /// <summary>
    /// Takes blocks of 8 A-edges and 8 B-edges. Each A-edge in turn is broadcast and tested against
    /// all 8 B-edges at once, and lanes that pass are written out one by one.
    /// </summary>
    private static unsafe void ProcessCellAVX(CellSoAEdges cell, List<float>?[] edgeParams)
    {
        if (!Avx.IsSupported)
        {
            throw new PlatformNotSupportedException("AVX is not supported on this CPU.");
        }
        var count = cell.Count;

        for (int i = 0; i < count; i += Vector256<float>.Count)
        {
            // Each AsSpan call reads 8 entries from position i, so the per-cell arrays must hold a
            // full block of 8 even when Count is not a multiple of 8.
            var ax1 = cell.StartX.AsSpan(i, 8);
            var ay1 = cell.StartY.AsSpan(i, 8);
            var ax2 = cell.EndX.AsSpan(i, 8);
            var ay2 = cell.EndY.AsSpan(i, 8);
            var indicesA = cell.GlobalIndices.AsSpan(i, 8);

            // j starts at i so that pairs within the same block are tested; the lane check below
            // drops the self-pair and the lower half.
            for (int j = i; j < count; j += 8)
            {
                var bx1 = cell.StartX.AsSpan(j, 8);
                var by1 = cell.StartY.AsSpan(j, 8);
                var bx2 = cell.EndX.AsSpan(j, 8);
                var by2 = cell.EndY.AsSpan(j, 8);
                var indicesB = cell.GlobalIndices.AsSpan(j, 8);

                fixed (float* pBx1 = bx1, pBy1 = by1, pBx2 = bx2, pBy2 = by2)
                {
                    var vBx1 = Avx.LoadVector256(pBx1); var vBy1 = Avx.LoadVector256(pBy1);
                    var vBx2 = Avx.LoadVector256(pBx2); var vBy2 = Avx.LoadVector256(pBy2);

                    var vSx = Avx.Subtract(vBx2, vBx1);
                    var vSy = Avx.Subtract(vBy2, vBy1);

                    for (int k = 0; k < 8; k++)
                    {
                        float ax1_k = ax1[k], ay1_k = ay1[k];
                        float ax2_k = ax2[k], ay2_k = ay2[k];

                        float px = ax2_k - ax1_k;
                        float py = ay2_k - ay1_k;

                        // Broadcasting copies one A-edge's values into all 8 lanes, so one
                        // instruction compares it with 8 B-edges.
                        var vPx = Avx.BroadcastScalarToVector256(&px);
                        var vPy = Avx.BroadcastScalarToVector256(&py);

                        var vAx1Broadcast = Avx.BroadcastScalarToVector256(&ax1_k);
                        var vAy1Broadcast = Avx.BroadcastScalarToVector256(&ay1_k);

                        var vTempX = Avx.Subtract(vBx1, vAx1Broadcast);
                        var vTempY = Avx.Subtract(vBy1, vAy1Broadcast);

                        var vDet = Avx.Subtract(Avx.Multiply(vPx, vSy), Avx.Multiply(vPy, vSx));

                        // AndNot of the sign-bit mask with the value clears only the sign bit,
                        // giving the absolute value in every lane.
                        var vAbsDet = Avx.AndNot(Vector256.Create(-0.0f), vDet);

                        var vEpsilon = Vector256.Create(1e-7f);
                        // Lanes with a near-zero det are still divided below; the resulting values
                        // are discarded by ANDing with this mask.
                        var vEpsMask = Avx.CompareGreaterThan(vAbsDet, vEpsilon);

                        var vT = Avx.Divide(Avx.Subtract(Avx.Multiply(vTempX, vSy), Avx.Multiply(vTempY, vSx)), vDet);
                        var vU = Avx.Divide(Avx.Subtract(Avx.Multiply(vTempX, vPy), Avx.Multiply(vTempY, vPx)), vDet);

                        int edgeIndexA = indicesA[k];

                        var vZero = Vector256<float>.Zero;
                        var vOne = Vector256.Create(1.0f);

                        // A NaN from a zero det fails every ordered compare, so such a lane is
                        // masked out as well.
                        var tGtZero = Avx.CompareGreaterThan(vT, vZero);
                        var tLtOne = Avx.CompareLessThan(vT, vOne);
                        var uGtZero = Avx.CompareGreaterThan(vU, vZero);
                        var uLtOne = Avx.CompareLessThan(vU, vOne);

                        var mask = Avx.And(vEpsMask, tGtZero);
                        mask = Avx.And(mask, tLtOne);
                        mask = Avx.And(mask, uGtZero);
                        mask = Avx.And(mask, uLtOne);


                        for (int lane = 0; lane < 8; lane++)
                        {
                            // A passing lane has all bits set, which read as a float is NaN and
                            // never equals 0; only cleared lanes are skipped.
                            if (mask.GetElement(lane) == 0)
                                continue;
                            // Keeps each pair once: a lane is used only when the B position in the
                            // cell is after the A position, which matches the j > i rule of the
                            // scalar loop.
                            if (j + lane <= i + k)
                                continue;
                            
                            float finalT = vT.GetElement(lane);
                            float finalU = vU.GetElement(lane);
                            int edgeIndexB = indicesB[lane];

                            edgeParams[edgeIndexA] ??= new List<float>();
                            edgeParams[edgeIndexB] ??= new List<float>();
                            edgeParams[edgeIndexA]!.Add(finalT);
                            edgeParams[edgeIndexB]!.Add(finalU);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prefers the fixed 8-wide AVX code and otherwise falls back to Vector&lt;T&gt;, whose width
    /// depends on the machine.
    /// </summary>
    private static void ProcessCellSIMD(CellSoAEdges cell, List<float>?[] edgeParams)
    {
        if (Avx.IsSupported)
        {
            ProcessCellAVX(cell, edgeParams);
            return;
        }
        ProcessCellSIMDVector(cell, edgeParams);
    }

    /// <summary>
    /// Uses the same blocking and pair rule as ProcessCellAVX, with block size
    /// Vector&lt;float&gt;.Count; the 0..1 range test is done per lane in scalar code rather than
    /// as a mask.
    /// </summary>
    private static void ProcessCellSIMDVector(CellSoAEdges cell, List<float>?[] edgeParams)
    {
        var count = cell.Count;
        var maxVectorSize = Vector<float>.Count;
        for (int i = 0; i < count; i += maxVectorSize)
        {
            var ax1 = cell.StartX.AsSpan(i, maxVectorSize);
            var ay1 = cell.StartY.AsSpan(i, maxVectorSize);
            var ax2 = cell.EndX.AsSpan(i, maxVectorSize);
            var ay2 = cell.EndY.AsSpan(i, maxVectorSize);
            var indicesA = cell.GlobalIndices.AsSpan(i, maxVectorSize);

            for (int j = i; j < count; j += maxVectorSize)
            {
                var bx1 = cell.StartX.AsSpan(j, maxVectorSize);
                var by1 = cell.StartY.AsSpan(j, maxVectorSize);
                var bx2 = cell.EndX.AsSpan(j, maxVectorSize);
                var by2 = cell.EndY.AsSpan(j, maxVectorSize);
                var indicesB = cell.GlobalIndices.AsSpan(j, maxVectorSize);

                for (int k = 0; k < maxVectorSize; k++)
                {
                    float ax1_k = ax1[k], ay1_k = ay1[k];
                    float ax2_k = ax2[k], ay2_k = ay2[k];

                    var p_x_val = ax2_k - ax1_k;
                    var p_y_val = ay2_k - ay1_k;

                    var p_x = new Vector<float>(p_x_val);
                    var p_y = new Vector<float>(p_y_val);

                    var bx1_v = new Vector<float>(bx1);
                    var by1_v = new Vector<float>(by1);
                    var bx2_v = new Vector<float>(bx2);
                    var by2_v = new Vector<float>(by2);
                    
                    var bx2_minus_bx1 = bx2_v - bx1_v;
                    var by2_minus_by1 = by2_v - by1_v;

                    var temp_x = bx1_v - new Vector<float>(ax1_k);
                    var temp_y = by1_v - new Vector<float>(ay1_k);

                    var det = p_x * by2_minus_by1 - p_y * bx2_minus_bx1;
                    var epsilon = new Vector<float>(1e-7f);
                    // The float compare yields an integer vector whose lanes are -1 where |det|
                    // exceeds 1e-7 and 0 elsewhere.
                    var isNonZero = Vector.GreaterThan(Vector.Abs(det), epsilon);

                    var t = (temp_x * by2_minus_by1 - temp_y * bx2_minus_bx1) / det;
                    var u = (temp_x * p_y - temp_y * p_x) / det;
                    
                    var edgeIndexA = indicesA[k];

                    for(int l=0; l < maxVectorSize; l++)
                    {
                        if (isNonZero[l] == 0) continue;
                        if (j + l <= i + k) continue;
                        var finalT = t[l];
                        var finalU = u[l];

                        // This is the same strict range test as the scalar path, so crossings at
                        // endpoints are skipped here too.
                        if (finalT <= 0 || finalT >= 1 || finalU <= 0 || finalU >= 1)
                            continue;

                        var edgeIndexB = indicesB[l];

                        edgeParams[edgeIndexA] ??= new List<float>();
                        edgeParams[edgeIndexB] ??= new List<float>();
                        edgeParams[edgeIndexA]!.Add(finalT);
                        edgeParams[edgeIndexB]!.Add(finalU);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Groups edges by LineKey and, within each group, sweeps along the line to find pairs of edges
    /// that share a stretch. Each edge records the parameters of the shared stretch's two ends.
    /// </summary>
    private static void FindCollinearOverlaps(IReadOnlyList<ProjectedEdge> edges, List<float>?[] edgeParams)
    {
        int edgesCount = edges.Count;

        Dictionary<LineKey, int> lineKeyCounts = new();
    
        // The first pass counts the edges in each group so the index lists below are created at
        // their final size.
        foreach (var edge in edges)
        {
            LineKey key = edge.LineKey;
            if (!lineKeyCounts.TryAdd(key, 1))
                lineKeyCounts[key]++;
        }

        Dictionary<LineKey, List<int>> lineGroups = new(lineKeyCounts.Count);
    
        foreach (var kvp in lineKeyCounts)
            lineGroups[kvp.Key] = new List<int>(kvp.Value);

        for (int i = 0; i < edges.Count; i++)
        {
            LineKey key = edges[i].LineKey;
            lineGroups[key].Add(i);
        }

        ArrayPool<List<float>?> pool = ArrayPool<List<float>?>.Shared;
    
        Parallel.ForEach(
            lineGroups.Values,
            () => pool.Rent(edgesCount),
            (group, _, local) =>
            {
                // A group with a single edge has no partner and adds nothing.
                if (group.Count < 2)
                    return local;
            
                var sortedEdges = new List<(float MinCoord, float MaxCoord, int Index, Vector2 Start, Vector2 End)>();
                foreach (int edgeIndex in group)
                {
                    var edge = edges[edgeIndex];
                    var start = edge.Start;
                    var end = edge.End;
                
                    // Each edge is measured along its dominant axis and flipped if needed, so
                    // MinCoord is never above MaxCoord.
                    bool isXAxis = Math.Abs(end.X - start.X) > Math.Abs(end.Y - start.Y);
                    Vector2 actualStart = start;
                    Vector2 actualEnd = end;
                    if (isXAxis ? end.X < start.X : end.Y < start.Y)
                    {
                        (actualStart, actualEnd) = (end, start);
                    }
                
                    float minCoord = isXAxis ? actualStart.X : actualStart.Y;
                    float maxCoord = isXAxis ? actualEnd.X : actualEnd.Y;
                
                    sortedEdges.Add((minCoord, maxCoord, edgeIndex, actualStart, actualEnd));
                }
                
                // After sorting by MinCoord, any active edge has started no later than curr, so
                // its range overlaps curr's as long as it has not ended.
                sortedEdges.Sort((x, y) => x.MinCoord.CompareTo(y.MinCoord));
                
                var activeList = new List<(float MaxCoord, int Index, Vector2 Start2, Vector2 End2)>();

                foreach (var curr in sortedEdges)
                {
                    // Drops edges that end more than 1e-7 before curr begins; with the sort order
                    // these can never overlap curr or any later edge.
                    activeList.RemoveAll(x => x.MaxCoord < curr.MinCoord - 1e-7f);
                    
                    foreach (var prev in activeList)
                    {
                        // Example: A (0,0)-(4,0) and B (2,0)-(6,0) overlap from (2,0) to (4,0).
                        // That gives A the parameters 0.5 and 1, and gives B the parameters 0 and
                        // 0.5.
                        if (!TryGetCollinearOverlap(curr.Start, curr.End, prev.Start2, prev.End2, out var overlapStart, out var overlapEnd))
                            continue;
                        
                        foreach (var point in new[] { overlapStart, overlapEnd })
                        {
                            // Parameters are taken from the original Start and End, not the
                            // flipped copies, so they stay in the edge's own direction.
                            float t1 = GetSegmentParameter(edges[curr.Index].Start, edges[curr.Index].End, point);
                        
                            float t2 = GetSegmentParameter(edges[prev.Index].Start, edges[prev.Index].End, point);
                            
                            // The small slack keeps values pushed just outside 0..1 by rounding;
                            // unlike crossings, endpoint values 0 and 1 are recorded.
                            if (t1 is >= -1e-7f and <= 1.0000001f)
                            {
                                local[curr.Index] ??= new List<float>();
                                local[curr.Index]!.Add(t1);
                            }
                            
                            if (t2 is >= -1e-7f and <= 1.0000001f)
                            {
                                local[prev.Index] ??= new List<float>();
                                local[prev.Index]!.Add(t2);
                            }
                        }
                    }
                    
                    activeList.Add((curr.MaxCoord, curr.Index, curr.Start, curr.End));
                }

                return local;
            },
            (local) =>
            {
                // Same merge as in ProcessIntersectionsCpu: lock-protected append into the shared
                // lists, then clear and return the rented array.
                for (int i = 0; i < local.Length; i++)
                {
                    var list = local[i];
                    if (list is not { Count: > 0 })
                    {
                        continue;
                    }
                    var edgeParam = GetParams(edgeParams, i);
                    lock (edgeParam)
                    {
                        edgeParam.AddRange(list);
                    }
                    list.Clear();
                }
                pool.Return(local);
            }
        );
    }
    
    /// <summary>
    /// Puts the four endpoints in order and takes the middle two as the shared stretch.
    /// </summary>
    private static bool TryGetCollinearOverlap(
        Vector2 a1, Vector2 a2,
        Vector2 b1, Vector2 b2,
        out Vector2 overlapStart,
        out Vector2 overlapEnd)
    {
        overlapStart = overlapEnd = default;
        
        bool avX = Math.Abs(a1.X - a2.X) < 1e-7f;
        bool bvX = Math.Abs(b1.X - b2.X) < 1e-7f;
        if (avX && bvX) // Vertical edges
        {
            // Two vertical edges must lie on the same X, within 1e-7, to share anything.
            if (Math.Abs(a1.X - b1.X) > 1e-7f) return false;
            
            // Example: Y values 0, 4, 2 and 6 sort to 0, 2, 4, 6, so the overlap runs from Y 2 to
            // 4. The result is correct only when the ranges overlap, which the sweep in
            // FindCollinearOverlaps ensures.
            Span<Vector2> points = stackalloc Vector2[4] { a1, a2, b1, b2 };
            points.Sort(static (p1, p2) => p1.Y.CompareTo(p2.Y));
        
            overlapStart = points[1];
            overlapEnd = points[2];
        
            return overlapEnd.Y - overlapStart.Y > 1e-7f;
        }
        
        bool ahY = Math.Abs(a1.Y - a2.Y) < 1e-7f;
        bool bhY = Math.Abs(b1.Y - b2.Y) < 1e-7f;
        
        if (ahY && bhY) // Horizontal edges
        {
            if (Math.Abs(a1.Y - b1.Y) > 1e-7f) return false;
            
            Span<Vector2> points = stackalloc Vector2[4] { a1, a2, b1, b2 };
            points.Sort(static (p1, p2) => p1.X.CompareTo(p2.X));
            
            overlapStart = points[1];
            overlapEnd = points[2];
        
            return overlapEnd.X - overlapStart.X > 1e-7f;
        }
        
        // For sloped edges, points are ordered by X, and by Y when X values are within 1e-7 of
        // each other.
        Span<Vector2> es = stackalloc Vector2[4] { a1, a2, b1, b2 };
        es.Sort(static (p1, p2) =>
        {
            if (Math.Abs(p1.X - p2.X) > 1e-7f) return p1.X.CompareTo(p2.X);
            return p1.Y.CompareTo(p2.Y);
        });
        
        overlapStart = es[1];
        overlapEnd = es[2];
        
        if (Vector2.Distance(overlapStart, overlapEnd) < 1e-7f)
            return false;
        
        bool startOnA = IsPointOnSegment(overlapStart, a1, a2);
        bool endOnA = IsPointOnSegment(overlapEnd, a1, a2);
        bool startOnB = IsPointOnSegment(overlapStart, b1, b2);
        bool endOnB = IsPointOnSegment(overlapEnd, b1, b2);

        // The shared stretch must run from a point on one edge to a point on the other; this
        // rejects middle points taken from a gap between the edges.
        return (startOnA && endOnB) || (endOnA && startOnB);
    }

    /// <summary>
    /// A point counts as on the segment when it lies inside the segment's box, widened by 1e-7 on
    /// each side, and is collinear with the segment's ends.
    /// </summary>
    private static bool IsPointOnSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        return
            Math.Min(a.X, b.X) - 1e-7f <= p.X && p.X <= Math.Max(a.X, b.X) + 1e-7f &&
            Math.Min(a.Y, b.Y) - 1e-7f <= p.Y && p.Y <= Math.Max(a.Y, b.Y) + 1e-7f &&
            IsCollinearPoint(a, b, p);
    }

    private static bool IsCollinearPoint(Vector2 a, Vector2 b, Vector2 c)
    {
        // This is the 2D cross product of AB and AC. Its rounding grows with the size of the
        // points and the lengths of AB and AC, so the 1e-7 tolerance is scaled by both (and is
        // never below 1e-7).
        var scale = MathF.Max(a.Length(), MathF.Max(b.Length(), c.Length())) * (Vector2.Distance(a, b) + Vector2.Distance(a, c));
        return Math.Abs((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) < 1e-7f * MathF.Max(1f, scale);
    }

    /// <summary>
    /// Gets the parameter from the axis along which the edge changes most. Example: start (0,0),
    /// end (4,0) and point (2,0) give dx = 4, so the result is 2/4 = 0.5. For a zero-length edge
    /// the divisor becomes 1, and the result is the raw Y offset.
    /// </summary>
    private static float GetSegmentParameter(Vector2 start, Vector2 end, Vector2 point)
    {
        float dx = end.X - start.X;
        float dy = end.Y - start.Y;
        
        if (Math.Abs(dx) > Math.Abs(dy))
            return (point.X - start.X) / (dx == 0 ? 1f : dx);
        else
            return (point.Y - start.Y) / (dy == 0 ? 1f : dy);
    }
    
}
