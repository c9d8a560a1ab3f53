/*
 * Cuts original 3D edges into sub-segments at fractional positions along each edge, where 0 is the
 * edge's start and 1 its end, and places each cut point with Vector3.Lerp. In the eager path, the
 * instance method collects cut positions per original edge from projected edges, and the static
 * list method sorts them and emits a segment between each pair of neighbouring distinct positions.
 * The struct enumerables produce the same segments lazily, either for one Intersection or for a
 * whole Intersections collection. They do not sort, so they follow the positions in the order the
 * input gives them. Every path skips edges shorter than 1e-7.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using System.Threading;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

internal sealed class SegmentSplitter
{
    public static Enumerable2 SplitEdgesAtIntersectionsAsEnumerable(Intersection edgeIntersections, CancellationToken cancellationToken)
    {
        return new Enumerable2(edgeIntersections, cancellationToken);
    }
    
    public static Enumerable SplitEdgesAtIntersectionsAsEnumerable(Intersections edgeIntersections, CancellationToken cancellationToken)
    {
        return new Enumerable(edgeIntersections, cancellationToken);
    }
    
    /// <summary>
    /// Example: edge (0,0,0)-(10,0,0) with list [1, 0, 0.3, 0.3] sorts to [0, 0.3, 0.3, 1]. It
    /// yields (0,0,0)-(3,0,0), skips the 0.3 pair, then yields (3,0,0)-(10,0,0).
    /// </summary>
    public static List<Segment> SplitEdgesAtIntersections(Dictionary<IOriginalEdge, List<float>> edgeIntersections, CancellationToken cancellationToken)
    {
        List<Segment> splitSegments = new();

        foreach (var (edge, paramList) in edgeIntersections)
        {
            // Cancellation is checked once per original edge, not per emitted segment.
            cancellationToken.ThrowIfCancellationRequested();

            var start = edge.Start;

            var end = edge.End;

            // Degenerate edges produce nothing, so Lerp never spreads points over a zero-length
            // edge.
            if (Vector3.Distance(start, end) < 1e-07f)
            {
                continue;
            }

            // Sorting happens in place, so the caller's lists end up ordered after this call.
            paramList.Sort();

            // A list with fewer than two positions yields no segments for its edge.
            for (int i = 0, pI = paramList.Count; i < pI - 1; i++)
            {
                var from = paramList[i];
                var to = paramList[i + 1];

                // Exact float equality: this drops duplicates such as the repeated 0 and 1 added
                // per projected edge, but values that differ only slightly still give very short
                // segments.
                if (from.Equals(to))
                {
                    continue;
                }

                var segmentStart = Vector3.Lerp(start, end, from);
                var segmentEnd = Vector3.Lerp(start, end, to);
                splitSegments.Add(new Segment(segmentStart, segmentEnd, edge.MeshId));
            }
        }

        return splitSegments;
    }
    
    /// <summary>
    /// Several projected edges can map to one original edge, and all their cut positions are merged
    /// into that edge's single list before splitting.
    /// </summary>
    public List<Segment> SplitEdgesAtIntersections(IReadOnlyList<ProjectedEdge> allEdges, IReadOnlyList<(ProjectedEdge OriginalProjectedEdge, float Param)> edgeIntersections, CancellationToken cancellationToken)
    {
        // Создаём параметры для каждого ребра: начало и конец
        Dictionary<IOriginalEdge, List<float>> edgeSplits = new(); // Храним параметры для каждого ребра
        foreach (var edge in allEdges)
        {
            // GetOrAdd is given a new-list factory, so each original edge keeps one shared list
            // across all its projected edges.
            var splitList = edgeSplits.GetOrAdd(edge.OriginalEdge, () => new List<float>());
            // The endpoints 0 and 1 make the split cover the whole edge. An edge that appears only
            // in edgeIntersections gets no endpoints, so only the spans between its cut positions
            // are emitted.
            splitList.Add(0.0f);
            splitList.Add(1.0f);
        }

        // Разделяем рёбра по точкам пересечений
        foreach (var (projectedEdge, param) in edgeIntersections)
        {
            // Получаем параметр разрезания для оригинального ребра
            var edgeSplit = edgeSplits.GetOrAdd(projectedEdge.OriginalEdge, () => new List<float>());
            
            // Добавляем параметр разрезания для оригинального ребра
            if (projectedEdge.Reverted)
            {
                // A reverted projected edge runs opposite to its original, so its position is
                // mirrored. For example, 0.25 on the projection becomes 0.75 on the original edge.
                edgeSplit.Add(1.0f - param);
            }
            else
            {
                edgeSplit.Add(param);
            }
        }
        
        return SplitEdgesAtIntersections(edgeSplits, cancellationToken);
    }

    /// <summary>
    /// Lazy wrapper over a single edge's Intersection; each foreach builds a fresh Enumerator2
    /// starting at the first position.
    /// </summary>
    public readonly struct Enumerable2 : IEnumerable<Segment>
    {
        private readonly Intersection _edgeIntersections;
        private readonly CancellationToken _cancellationToken;

        public Enumerable2(Intersection edgeIntersections, CancellationToken cancellationToken)
        {
            _edgeIntersections = edgeIntersections;
            _cancellationToken = cancellationToken;
        }

        public Enumerator2 GetEnumerator()
        {
            return new Enumerator2(_edgeIntersections);
        }

        IEnumerator<Segment> IEnumerable<Segment>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
    
    /// <summary>
    /// Lazy wrapper over many intersections; each foreach builds a new Enumerator over a fresh
    /// enumerator of the collection.
    /// </summary>
    public readonly struct Enumerable : IEnumerable<Segment>
    {
        private readonly Intersections _edgeIntersections;
        private readonly CancellationToken _cancellationToken;

        public Enumerable(Intersections edgeIntersections, CancellationToken cancellationToken)
        {
            _edgeIntersections = edgeIntersections;
            _cancellationToken = cancellationToken;
        }

        public Enumerator GetEnumerator()
        {
            return new Enumerator(_edgeIntersections, _cancellationToken);
        }

        IEnumerator<Segment> IEnumerable<Segment>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Walks neighbouring pairs of one Intersection's positions. The edge data is read once in the
    /// constructor, so the positions are interpolated against those cached endpoints.
    /// </summary>
    public struct Enumerator2 : IEnumerator<Segment>
    {
        private readonly Intersection _edgeIntersections;
        private int _paramIndex;

        private readonly int _count;
        private readonly Vector3 _start;
        private readonly Vector3 _end;
        private readonly int _meshId;
        private readonly float _edgeLen;

        public Enumerator2(Intersection edgeIntersections)
        {
            _edgeIntersections = edgeIntersections;
            _paramIndex = 0;
            
            _count = edgeIntersections.Count;

            var edge = edgeIntersections.OriginalEdge;
            _start = edge.Start;
            _end = edge.End;
            _meshId = edge.MeshId;

            _edgeLen = Vector3.Distance(_start, _end);
        }

        public Segment Current { readonly get; private set; }

        object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            // A degenerate edge ends the sequence before any pair is read.
            if(_edgeLen < 1e-07f)
                return false;
            
            while (_paramIndex < _count - 1)
            {
                var from = _edgeIntersections[_paramIndex];
                var to = _edgeIntersections[_paramIndex + 1];
                // The index advances before the equality test, so a skipped duplicate pair is not
                // revisited on the next call.
                _paramIndex++;

                if (from.Equals(to))
                {
                    continue;
                }

                var segmentStart = Vector3.Lerp(_start, _end, from);
                var segmentEnd = Vector3.Lerp(_start, _end, to);
                Current = new Segment(segmentStart, segmentEnd, _meshId);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Restarting is not supported; callers must request a new enumerator instead.
        /// </summary>
        public void Reset()
        {
            _paramIndex = 0;
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Flattens many Intersections into one segment stream. It keeps its place between MoveNext
    /// calls in mutable fields, so a copy of this struct shares the inner enumerator but not the
    /// position index.
    /// </summary>
    public struct Enumerator : IEnumerator<Segment>
    {
        private IEnumerator<Intersection> _intersectionsEnumerator;
        private Intersection _currentIntersection;
        private bool _hasCurrentIntersection;
        private IOriginalEdge? _currentEdge;
        private Vector3 _start;
        private Vector3 _end;
        private int _meshId;
        private float _edgeLen;
        private int _paramIndex;
        private readonly CancellationToken _cancellationToken;

        public Enumerator(Intersections edgeIntersections, CancellationToken cancellationToken)
        {
            _intersectionsEnumerator = edgeIntersections.GetEnumerator();
            _currentIntersection = default;
            _hasCurrentIntersection = false;
            _currentEdge = null;
            _start = default;
            _end = default;
            _meshId = 0;
            _edgeLen = 0;
            _paramIndex = 0;
            _cancellationToken = cancellationToken;
        }

        public Segment Current { readonly get; private set; }

        object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            while (true)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                
                // Positions left in the current intersection resume the inner loop directly,
                // without fetching the next intersection.
                if (_hasCurrentIntersection && _paramIndex < _currentIntersection.Count - 1)
                {
                    goto GetNext;
                }

                if (!_intersectionsEnumerator.MoveNext())
                {
                    return false;
                }

                _currentIntersection = _intersectionsEnumerator.Current;
                _hasCurrentIntersection = true;

                _currentEdge = _currentIntersection.OriginalEdge;
                _start = _currentEdge.Start;
                _end = _currentEdge.End;
                _meshId = _currentEdge.MeshId;

                _edgeLen = Vector3.Distance(_start, _end);
                
                _paramIndex = 0;
                
                // Clearing the flag makes the next pass of the outer loop fetch another
                // intersection rather than resume this degenerate one.
                if(_edgeLen < 1e-07f)
                {
                    _hasCurrentIntersection = false;
                    continue;
                }

                GetNext:

                while (_paramIndex < _currentIntersection.Count - 1)
                {
                    var from = _currentIntersection[_paramIndex];
                    var to = _currentIntersection[_paramIndex + 1];
                    // Advancing first means that a later call, jumping back through GetNext,
                    // continues with the following pair.
                    _paramIndex++;

                    if (from.Equals(to))
                    {
                        continue;
                    }

                    var segmentStart = Vector3.Lerp(_start, _end, from);
                    var segmentEnd = Vector3.Lerp(_start, _end, to);
                    Current = new Segment(segmentStart, segmentEnd, _meshId);
                    return true;
                }
                
                // The current intersection is used up, so the outer loop moves on to the next one.
                _hasCurrentIntersection = false;
            }
        }

        /// <summary>
        /// The state is cleared before the exception, so this enumerator cannot be used again after
        /// Reset.
        /// </summary>
        public void Reset()
        {
            _intersectionsEnumerator = null!;
            _currentIntersection = default;
            _hasCurrentIntersection = false;
            _currentEdge = null;
            _start = default;
            _end = default;
            _meshId = 0;
            _edgeLen = 0;
            _paramIndex = 0;
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }
    }
}
