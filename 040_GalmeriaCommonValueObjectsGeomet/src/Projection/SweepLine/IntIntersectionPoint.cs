/*
 * Collects the edges that meet at one integer point, each with a long parameter along that edge.
 * Reset moves the object to a new point and drops its edges so a pool can reuse it; Clear drops
 * the edges but keeps the point.
 */
using System.Collections.Generic;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public sealed class IntIntersectionPoint
{
    private readonly List<(IntProjectedEdge edge, long parameter)> _intersectingEdges;
    private IntVector2 _point;

    public IntIntersectionPoint(IntVector2 point)
    {
        _point = point;
        _intersectingEdges = [];
    }

    public IntVector2 Point => _point;

    public IReadOnlyList<(IntProjectedEdge edge, long parameter)> IntersectingEdges => _intersectingEdges;

    public void Reset(IntVector2 point)
    {
        _point = point;
        _intersectingEdges.Clear();
    }

    public void Clear()
    {
        _intersectingEdges.Clear();
    }

    public void AddEdge(IntProjectedEdge edge, long parameter)
    {
        _intersectingEdges.Add((edge, parameter));
    }
}
