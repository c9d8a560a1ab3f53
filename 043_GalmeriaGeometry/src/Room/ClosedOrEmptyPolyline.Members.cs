namespace Galmeria.Geometry.Room;

public readonly partial struct ClosedOrEmptyPolyline
{
    /// <summary>
    /// Empty means zero points; any point at all makes the polyline non-empty.
    /// </summary>
    public bool IsEmpty => _points.Count == 0;
}
