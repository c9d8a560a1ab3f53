using System;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public static class IntGeometryUtils
{
    /// <summary>
    /// A zero cross product means the three points lie on one line. This includes repeated points.
    /// </summary>
    public static bool AreCollinear(IntVector2 a, IntVector2 b, IntVector2 c) =>
        IntVector2Extensions.Orientation(a, b, c) == 0;

    /// <summary>
    /// The first check covers a proper crossing, where each segment has its ends on opposite sides
    /// of the other. The remaining checks catch touching and collinear overlap through shared
    /// endpoints or interior points.
    /// </summary>
    public static bool SegmentsIntersect(IntVector2 a1, IntVector2 a2, IntVector2 b1, IntVector2 b2)
    {
        long o1 = IntVector2Extensions.Orientation(a1, a2, b1);
        long o2 = IntVector2Extensions.Orientation(a1, a2, b2);
        long o3 = IntVector2Extensions.Orientation(b1, b2, a1);
        long o4 = IntVector2Extensions.Orientation(b1, b2, a2);
        // The products are of long orientations, so very large coordinates can overflow them.
        if (o1 * o2 < 0 && o3 * o4 < 0) return true;
        if (o1 == 0 && OnSegment(a1, a2, b1)) return true;
        if (o2 == 0 && OnSegment(a1, a2, b2)) return true;
        if (o3 == 0 && OnSegment(b1, b2, a1)) return true;
        if (o4 == 0 && OnSegment(b1, b2, a2)) return true;
        return false;
    }

    /// <summary>
    /// The bounding-box test plus collinearity puts c on the closed segment from a to b, endpoints
    /// included.
    /// </summary>
    public static bool OnSegment(IntVector2 a, IntVector2 b, IntVector2 c) =>
        Math.Min(a.X, b.X) <= c.X && c.X <= Math.Max(a.X, b.X) && Math.Min(a.Y, b.Y) <= c.Y &&
        c.Y <= Math.Max(a.Y, b.Y) && AreCollinear(a, b, c);

    public static IntVector2? GetIntersectionPoint(IntVector2 a1, IntVector2 a2, IntVector2 b1, IntVector2 b2)
    {
        var d1 = new IntVector2(a2.X - a1.X, a2.Y - a1.Y);
        var d2 = new IntVector2(b2.X - b1.X, b2.Y - b1.Y);
        long denominator = (long)d1.X * d2.Y - (long)d1.Y * d2.X;
        // Parallel or collinear segments give no single point and return null.
        if (denominator == 0) return null;
        var diff = new IntVector2(b1.X - a1.X, b1.Y - a1.Y);
        var t = new Rational((long)diff.X * d2.Y - (long)diff.Y * d2.X, denominator);
        if (t < Rational.Zero || t > Rational.One) return null;
        var u = new Rational((long)diff.X * d1.Y - (long)diff.Y * d1.X, denominator);
        if (u < Rational.Zero || u > Rational.One) return null;
        // Integer division in Interpolate truncates toward zero, so a fractional crossing is
        // rounded to a grid point here.
        return IntVector2Extensions.Interpolate(a1, a2, t);
    }

    /// <summary>
    ///     Вычисляет точную точку пересечения двух отрезков в дробных координатах.
    ///     Возвращает null, если отрезки не пересекаются (параллельны или не имеют общей точки).
    ///     Использует параметрическое уравнение прямых:
    ///     P1 = start1 + t1 * (end1 - start1)
    ///     P2 = start2 + t2 * (end2 - start2)
    /// </summary>
    public static RationalVector2? GetIntersectionPointRational(
        IntVector2 a1, IntVector2 a2, IntVector2 b1, IntVector2 b2)
    {
        // Векторы направлений отрезков
        long d1x = a2.X - a1.X;
        // Direction components are widened to long before they are multiplied, so the products are
        // formed in 64 bits.
        long d1y = a2.Y - a1.Y;
        long d2x = b2.X - b1.X;
        long d2y = b2.Y - b1.Y;

        // Определитель системы
        long denominator = d1x * d2y - d1y * d2x;
        // A zero determinant covers both parallel and overlapping segments. An overlap gets no
        // point from this method.
        if (denominator == 0)
            return null; // Параллельные или совпадающие отрезки

        // Вектор от начала первого отрезка до начала второго
        long diffX = b1.X - a1.X;
        // Parameters exactly 0 or 1 are accepted, so segments meeting at an endpoint report that
        // endpoint.
        long diffY = b1.Y - a1.Y;

        // Вычисляем параметры t и u как дробные числа
        // t = (diff × d2) / denominator
        var t = new Rational(diffX * d2y - diffY * d2x, denominator);
        // u = (diff × d1) / denominator
        var u = new Rational(diffX * d1y - diffY * d1x, denominator);

        // Проверяем, что параметры в допустимых границах [0, 1]
        if (t < Rational.Zero || t > Rational.One || u < Rational.Zero || u > Rational.One)
            return null; // Пересечение не в пределах отрезков

        // Вычисляем точную дробную точку
        // P = A1 + t * (A2 - A1)
        var px = new Rational(a1.X, 1) + t * new Rational(d1x, 1);
        // The result is exact. For example, (0,0)-(2,1) crossed with (0,1)-(2,0) gives t = 1/2 and
        // the point (1, 1/2).
        var py = new Rational(a1.Y, 1) + t * new Rational(d1y, 1);

        // Only the parameter t on the first segment is used to build the point, because u
        // describes the same point on the second segment.
        return new RationalVector2(px, py);
    }
}
