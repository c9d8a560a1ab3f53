/*
 * Represents an axis-aligned 2D rectangle. It is built either from explicit corners, which must be
 * ordered, or as the tight bounds of a point list. It reports its size and center, and tests
 * containment and border contact with a fixed 1e-05 tolerance.
 */
using Galmeria.Extensions;

namespace Galmeria.Geometry.Objects;

[PublicAPI]
public sealed class BoundingBox2D
{
    public BoundingBox2D(Point2D max, Point2D min)
    {
        // Equal min and max are accepted, so a zero-width or zero-height box is valid.
        if (min.X > max.X || min.Y > max.Y)
        {
            throw new ArgumentException("Min greater then max");
        }

        Max = max;
        Min = min;
    }

    public BoundingBox2D(IList<Point2D> points)
    {
        // An empty list is rejected, since the scan needs a first point to seed its bounds.
        ThrowIf.Argument.IsNullOrEmpty(points);

        var corner = CalculateCornerPoints(points);
        Max = corner.Item1;
        Min = corner.Item2;
    }

    [PublicAPI] public Point2D Min { get; }

    [PublicAPI] public Point2D Max { get; }

    public double XSize => Math.Abs(Max.X - Min.X);

    public double YSize => Math.Abs(Max.Y - Min.Y);

    public Point2D Center => ((Max.ToVector() + Min.ToVector()) * 0.5).ToPoint();

    private static Tuple<Point2D, Point2D> CalculateCornerPoints(IList<Point2D> points)
    {
        // Seeding from the first point avoids infinities. For example, points (1,5) and (3,2) give
        // Max (3,5) and Min (1,2).
        var firstPoint = points.First();
        double xMax = firstPoint.X, xMin = xMax, yMax = firstPoint.Y, yMin = yMax;

        foreach (var p in points)
        {
            xMax = Math.Max(xMax, p.X);
            xMin = Math.Min(xMin, p.X);
            yMax = Math.Max(yMax, p.Y);
            yMin = Math.Min(yMin, p.Y);
        }

        // Item1 holds the max corner and Item2 the min corner, matching the constructor's order.
        return new Tuple<Point2D, Point2D>(new Point2D(xMax, yMax), new Point2D(xMin, yMin));
    }

    public bool IsInside(Point2D point)
    {
        return point.X.InInterval(Min.X, Max.X, 1e-05) &&
               point.Y.InInterval(Min.Y, Max.Y, 1e-05);
    }

    public bool IsOnBorder(Point2D point)
    {
        // Returns true if any single coordinate is within 1e-05 of the matching bound.
        return point.X.EqualsWithEpsilon(Max.X, 1e-05) ||
               point.X.EqualsWithEpsilon(Min.X, 1e-05) ||
               point.Y.EqualsWithEpsilon(Max.Y, 1e-05) ||
               point.Y.EqualsWithEpsilon(Min.Y, 1e-05);
    }
}
