/*
 * Holds a point list proven closed by its internal constructor. That list has at least four points
 * and its last point equal to its first.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Room;

public readonly struct ClosedPolyline
{
    /// <summary>
    /// Three distinct points are the fewest that can be closed. Repeating the first point at the
    /// end gives the four that a closed polyline needs, for example A, B, C, A.
    /// </summary>
    public const int ClosablePolylineMinPoints = 3;
    public const int ClosedPolylineMinPoints = 4;

    internal ClosedPolyline(ConstantList<Position3D> points)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid, nameof(points));
        ThrowIfNotClosed(points);
        Points = points;
    }

    public ConstantList<Position3D> Points { get; }

    /// <summary>
    /// Counts the repeated closing point too, so a triangle has size 4.
    /// </summary>
    public int Size => Points.Count;

    public Position3D this[int index] => Points[index];

    /// <summary>
    /// The target constructor re-runs ThrowIfNotClosed on the list, which passes, since this list
    /// already did.
    /// </summary>
    public static implicit operator ClosedOrEmptyPolyline(ClosedPolyline closed) => new(closed.Points);

    public static void ThrowIfNotClosed(ReadOnlyList<Position3D> polyline)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(polyline.IsValid, nameof(polyline));
        Guard.ThrowIf.Precondition.Failed(polyline.Count >= ClosedPolylineMinPoints, "Closed polyline must have at least 4 points");
        Guard.ThrowIf.Precondition.Failed(polyline[0].Equals(polyline[polyline.Count - 1]), "The last point must be equals to the first");
    }
}
