/*
 * Integer vector helpers for the sweep: squared distance, orientation sign, a segment parameter,
 * and interpolation back to an integer point.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public static class IntVector2Extensions
{
    public static long DistanceSquared(this IntVector2 a, IntVector2 b)
    {
        long dx = a.X - b.X;
        long dy = a.Y - b.Y;
        return dx * dx + dy * dy;
    }

    // Псевдоскаляр векторного произведения для проверки ориентации
    public static long Orientation(IntVector2 a, IntVector2 b, IntVector2 c) =>
        (long)(b.X - a.X) * (c.Y - a.Y) - (long)(b.Y - a.Y) * (c.X - a.X);

    // Безопасное вычисление параметра t с проверкой деления на ноль
    public static Rational GetSegmentParameter(IntVector2 point, IntVector2 start, IntVector2 end)
    {
        long length = end.X - start.X;
        long dy = end.Y - start.Y;

        // The parameter comes from X unless the edge is vertical, and then from Y; a zero-length
        // edge gives zero.
        if (length != 0) return new Rational(point.X - start.X, length);
        if (dy != 0) return new Rational(point.Y - start.Y, dy);
        return Rational.Zero;
    }

    // Интерполяция по дробному параметру с целочисленным результатом
    public static IntVector2 Interpolate(IntVector2 start, IntVector2 end, Rational t)
    {
        long dx = end.X - start.X;
        long dy = end.Y - start.Y;
        // Each coordinate truncates toward zero through long division: start (0,0), end (3,1) and
        // t = 1/2 give (1,0).
        long x = start.X + (t.Numerator * dx) / t.Denominator;
        long y = start.Y + (t.Numerator * dy) / t.Denominator;
        return new IntVector2(x, y);
    }
}
