/*
 * Represents the X/Y region covered by a k-d tree node. The root region is unbounded on every
 * side. Each Split cuts the region along one axis at a value. SquareDistanceTo gives the squared
 * distance from a point to the nearest spot in the region, and the nearest-neighbour search uses
 * it to decide which subtrees to visit.
 */
namespace Galmeria.Geometry.Trees.KdTree;

internal sealed class SpaceRectangle<TPoint>
{
    private readonly IPointOperations<TPoint> _pointOperations;

    public SpaceRectangle(IPointOperations<TPoint> pointOperations)
    {
        ThrowIf.Argument.IsNull(pointOperations);

        _pointOperations = pointOperations;
        MinX = double.NegativeInfinity;
        MaxX = double.PositiveInfinity;
        MinY = double.NegativeInfinity;
        MaxY = double.PositiveInfinity;
    }

    private SpaceRectangle(double minX, double maxX, double minY, double maxY, IPointOperations<TPoint> pointOperations)
    {
        ThrowIf.Argument.IsNull(pointOperations);

        _pointOperations = pointOperations;
        // Equal bounds are allowed, giving a degenerate strip.
        if (minX > maxX || minY > maxY)
        {
            throw new ArgumentException("Min value must be less then max value");
        }

        MinX = minX;
        MaxX = maxX;
        MinY = minY;
        MaxY = maxY;
    }

    private double MinX { get; }
    private double MaxX { get; }
    private double MinY { get; }
    private double MaxY { get; }

    [Pure]
    public SpaceRectangle<TPoint> Split(bool splitByX, bool getGreater, double value)
    {
        // When getGreater is false, the lower part [Min, value] is kept; when true, the part
        // [value, Max] is kept. The other axis is copied unchanged.
        if (splitByX)
        {
            return !getGreater
                ? new SpaceRectangle<TPoint>(MinX, value, MinY, MaxY, _pointOperations)
                : new SpaceRectangle<TPoint>(value, MaxX, MinY, MaxY, _pointOperations);
        }

        return !getGreater
            ? new SpaceRectangle<TPoint>(MinX, MaxX, MinY, value, _pointOperations)
            : new SpaceRectangle<TPoint>(MinX, MaxX, value, MaxY, _pointOperations);
    }

    [Pure]
    public double SquareDistanceTo(TPoint point)
    {
        var dx = 0.0;
        var dy = 0.0;
        var x = _pointOperations.GetCoordinate(point, Axis.X);
        var y = _pointOperations.GetCoordinate(point, Axis.Y);
        // On each axis the gap is zero when the coordinate lies in the range, otherwise it is the
        // signed distance to the nearer edge; squaring removes the sign. For example, X [0,2] and
        // Y [0,2] with point (5,−1) give dx −3 and dy 1, so the result is 10. Infinite bounds
        // never trigger either branch.
        if (MinX > x)
        {
            dx = MinX - x;
        }
        else if (MaxX < x)
        {
            dx = MaxX - x;
        }

        if (MinY > y)
        {
            dy = MinY - y;
        }
        else if (MaxY < y)
        {
            dy = MaxY - y;
        }

        return dx * dx + dy * dy;
    }
}
