/*
 * Wraps a point list that is either empty or a closed ring. A non-empty list must pass
 * ClosedPolyline.ThrowIfNotClosed when constructed. AsClosed converts back, with a precondition
 * check against the empty case.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Room;

public readonly partial struct ClosedOrEmptyPolyline
{
    public static readonly ClosedOrEmptyPolyline Empty = new(ConstantList<Position3D>.Empty);

    private readonly ConstantList<Position3D> _points;

    public ClosedOrEmptyPolyline(ConstantList<Position3D> points)
    {
        // An uninitialized (default) list is rejected; a valid empty list is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid, nameof(points));

        if (points.Count != 0)
            ClosedPolyline.ThrowIfNotClosed(points);

        _points = points;
    }

    public ConstantList<Position3D> Points => _points;

    public ClosedPolyline AsClosed()
    {
        Guard.ThrowIf.Precondition.Failed(!IsEmpty, "Polyline is empty");
        return new ClosedPolyline(_points);
    }
}
