/*
 * Keeps the edges crossing a horizontal sweep line in a list ordered by their x position at the
 * current sweep Y, with slope breaking near-ties. Insert, Remove and GetNeighbors binary-search
 * that order using the Y set by the last UpdateOrder call, so UpdateOrder must run whenever the
 * sweep moves before the others are relied on. A slope cache and a last-found index are shared
 * state kept in step with the list.
 */
using System.Runtime.InteropServices;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public sealed class ArraySweepLineStatus : ISweepLineStatus
{
    /// <summary>
    /// Two x positions closer than this count as equal, and the order then falls back to slope.
    /// </summary>
    private const float Epsilon = 1e-7f;

    private readonly List<ProjectedEdge> _edges = new();
    /// <summary>
    /// Slopes are stored on insert and dropped on removal; CompareEdgesAtY computes the slope
    /// directly for any edge not found here.
    /// </summary>
    private readonly Dictionary<ProjectedEdge, float> _slopeCache = new();
    private float _currentY;
    /// <summary>
    /// Index of the last inserted or found edge, checked first by FindEdgeIndex; -1 means no hint,
    /// and the hint is only used after a reference check confirms it.
    /// </summary>
    private int _lastInsertionIndex = -1;

    public int Count => _edges.Count;

    public void Insert(ProjectedEdge edge)
    {
        var slope = edge.Slope;
        // The slope is cached before the search, so tie comparisons involving the new edge read it
        // from the cache.
        _slopeCache[edge] = slope;
        var insertIndex = FindInsertionPoint(edge);
        _edges.Insert(insertIndex, edge);
        _lastInsertionIndex = insertIndex;
    }

    public void Remove(ProjectedEdge edge)
    {
        var index = FindEdgeIndex(edge);
        if (index >= 0)
        {
            _edges.RemoveAt(index);
            _slopeCache.Remove(edge);
            // Removing an element before the hint shifts the hinted edge one slot left, so the
            // hint follows it; if the hinted edge itself was removed, the hint now points at a
            // neighbour, which the reference check in FindEdgeIndex rejects.
            if (_lastInsertionIndex > index) _lastInsertionIndex--;
        }
    }

    public ProjectedEdge[] GetNeighbors(ProjectedEdge edge)
    {
        // Slot 0 gets the edge just before this one at the sweep Y and slot 1 the one just after;
        // a slot stays default when there is no such neighbour or the edge is not in the list.
        var neighbors = new ProjectedEdge[2];
        var index = FindEdgeIndex(edge);
        if (index >= 0)
        {
            if (index > 0) neighbors[0] = _edges[index - 1];
            if (index < _edges.Count - 1) neighbors[1] = _edges[index + 1];
        }

        return neighbors;
    }

    public void UpdateOrder(float sweepLineY)
    {
        _currentY = sweepLineY;
        // Sorts the list's backing storage in place through a span, so the list must not be added
        // to or removed from while the sort runs.
        var span = CollectionsMarshal.AsSpan(_edges);
        QuickSort(span, 0, span.Length - 1);
        // Positions change after re-sorting, so the hint is dropped.
        _lastInsertionIndex = -1;
    }

    private int FindEdgeIndex(ProjectedEdge edge)
    {
        if (_lastInsertionIndex >= 0 && _lastInsertionIndex < _edges.Count && ReferenceEquals(_edges[_lastInsertionIndex], edge))
        {
            return _lastInsertionIndex;
        }

        var left = 0;
        var right = _edges.Count - 1;
        while (left <= right)
        {
            var mid = left + (right - left) / 2;
            var compare = CompareEdgesAtY(_edges[mid], edge, _currentY);
            // A comparison of zero does not prove identity, so a reference check is needed too. If
            // equal-keyed edges sit next to each other, the whole run of equal keys is scanned.
            if (compare == 0)
            {
                for (var i = mid; i >= 0 && CompareEdgesAtY(_edges[i], edge, _currentY) == 0; i--)
                {
                    if (ReferenceEquals(_edges[i], edge))
                    {
                        _lastInsertionIndex = i;
                        return i;
                    }
                }

                for (var i = mid + 1; i < _edges.Count && CompareEdgesAtY(_edges[i], edge, _currentY) == 0; i++)
                {
                    if (ReferenceEquals(_edges[i], edge))
                    {
                        _lastInsertionIndex = i;
                        return i;
                    }
                }

                // No reference match in the run of equal keys means the edge is treated as absent
                // and -1 is returned.
                break;
            }

            if (compare < 0) left = mid + 1;
            else right = mid - 1;
        }

        return -1;
    }

    /// <summary>
    /// Returns the first index whose edge does not compare below the new one. Example: x values 1,
    /// 3, 3, 5 at the sweep Y and a new edge at x 3 with an equal slope gives index 1, ahead of the
    /// equal-keyed edges.
    /// </summary>
    private int FindInsertionPoint(ProjectedEdge edge)
    {
        if (_edges.Count == 0)
        {
            return 0;
        }

        var left = 0;
        var right = _edges.Count - 1;
        while (left <= right)
        {
            var mid = left + (right - left) / 2;
            if (CompareEdgesAtY(_edges[mid], edge, _currentY) < 0)
            {
                left = mid + 1;
            }
            else
            {
                right = mid - 1;
            }
        }

        return left;
    }

    private int CompareEdgesAtY(ProjectedEdge a, ProjectedEdge b, float y)
    {
        var xA = a.InterpolateX(y);
        var xB = b.InterpolateX(y);
        // Example: both edges cross x 2 at this y, with slopes 0.5 and 1; the x values tie within
        // Epsilon, so a sorts before b by slope.
        if (MathF.Abs(xA - xB) < Epsilon)
        {
            var slopeA = _slopeCache.TryGetValue(a, out var cA) ? cA : a.Slope;
            var slopeB = _slopeCache.TryGetValue(b, out var cB) ? cB : b.Slope;
            return slopeA.CompareTo(slopeB);
        }

        return xA.CompareTo(xB);
    }

    private void QuickSort(Span<ProjectedEdge> span, int low, int high)
    {
        if (low >= high)
        {
            return;
        }

        var pivot = Partition(span, low, high);
        QuickSort(span, low, pivot - 1);
        QuickSort(span, pivot + 1, high);
    }

    private int Partition(Span<ProjectedEdge> span, int low, int high)
    {
        // Lomuto partition with the last element as pivot: each element not greater than it is
        // swapped toward the front, then the pivot goes right after them and its final index is
        // returned.
        var pivot = span[high];
        var i = low - 1;
        for (var j = low; j < high; j++)
        {
            if (CompareEdgesAtY(span[j], pivot, _currentY) > 0)
            {
                continue;
            }

            i++;
            ref var a = ref span[i];
            ref var b = ref span[j];
            (a, b) = (b, a);
        }

        ref var a2 = ref span[i + 1];
        ref var b2 = ref span[high];
        (a2, b2) = (b2, a2);
        return i + 1;
    }
}
