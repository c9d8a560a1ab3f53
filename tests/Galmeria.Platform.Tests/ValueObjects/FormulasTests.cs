/*
 * Checks the three-point finders for circles, ellipses and rectangles, which return false instead
 * of a figure for degenerate input. It also checks projecting points onto a plane and the
 * point-in-triangle test. All points are built in metres.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.ValueObjects.Formulas;

namespace Galmeria.Platform.Tests.ValueObjects;

public class FormulasTests
{
    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static Position3D P(double x, double y, double z) => new(M(x), M(y), M(z));

    [Fact]
    public void CircleThroughThreePointsHasItsFrameAtTheCentre()
    {
        // All three points lie in z = 5 at distance 1 from (2, 2, 5), so the radius is 1, and unit
        // local points land exactly on the circle.
        Position3D p1 = P(3, 2, 5), p2 = P(2, 3, 5), p3 = P(1, 2, 5);

        Assert.True(CircleBy3PointsFinder.TryFind(p1, p2, p3, out var circle));
        Assert.True(circle.Radius.Equals(Length.CreateOrThrow(M(1)), Length.Epsilon));
        Assert.True(circle.TransformationMatrix.Translation.Equals(P(2, 2, 5), Meter.Epsilon));
        // Angle zero lies on the first point, a quarter turn on the second.
        Assert.True((P(1, 0, 0) * circle.TransformationMatrix).Equals(p1, Meter.Epsilon));
        Assert.True((P(0, 1, 0) * circle.TransformationMatrix).Equals(p2, Meter.Epsilon));
    }

    [Fact]
    public void EllipseThroughThreePointsHasTheFirstTwoAsAxisEnds()
    {
        // Solving x²/4 + y²/b² = 1 at (1, √3/2) gives 1/4 + 3/(4b²) = 1, so b = 1: the width is
        // 2·2 = 4 and the height 2·1 = 2.
        Assert.True(EllipseBy3PointsFinder.TryFind(P(-2, 0, 0), P(2, 0, 0), P(1, Math.Sqrt(3) / 2, 0), out var ellipse));
        Assert.True(ellipse.Width.Equals(Length.CreateOrThrow(M(4)), Length.Epsilon));
        Assert.True(ellipse.Height.Equals(Length.CreateOrThrow(M(2)), Length.Epsilon));
        Assert.True(ellipse.TransformationMatrix.Translation.Equals(P(0, 0, 0), Meter.Epsilon));
    }

    [Fact]
    public void CollinearOrUnreachablePointsGiveNoFigure()
    {
        // The circle cases are collinear points and a repeated point. The ellipse case puts x = 3
        // beyond the semi-axis of 2, where 9/4 + y²/b² = 1 has no solution. The rectangle's third
        // point lies on its first side, which leaves zero height.
        Assert.False(CircleBy3PointsFinder.TryFind(P(0, 0, 0), P(1, 1, 1), P(2, 2, 2), out _));
        Assert.False(CircleBy3PointsFinder.TryFind(P(0, 0, 0), P(0, 0, 0), P(2, 0, 0), out _));
        Assert.False(EllipseBy3PointsFinder.TryFind(P(-2, 0, 0), P(2, 0, 0), P(3, 1, 0), out _));
        Assert.False(RectangleBy3PointsFinder.TryFind(P(0, 0, 0), P(2, 0, 0), P(5, 0, 0), out _));
    }

    [Fact]
    public void RectangleSpansFromTheFirstSideToTheThirdPoint()
    {
        // The width is the first side's 4 m, the height is the third point's distance of 2 from
        // that side, and the centre is halfway across both, at (2, 1, 0).
        Assert.True(RectangleBy3PointsFinder.TryFind(P(0, 0, 0), P(4, 0, 0), P(1, 2, 0), out var rectangle));
        Assert.True(rectangle.Width.Equals(Length.CreateOrThrow(M(4)), Length.Epsilon));
        Assert.True(rectangle.Height.Equals(Length.CreateOrThrow(M(2)), Length.Epsilon));
        Assert.True(rectangle.TransformationMatrix.Translation.Equals(P(2, 1, 0), Meter.Epsilon));
    }

    [Fact]
    public void PointsAreProjectedOntoThePlane()
    {
        var finder = new PlaneProjectionFinder(new Plane3D(P(3, 0, 0), Vector3.XAxis));

        Assert.True(finder.GetProjection(P(7, 1, 2)).Equals(P(3, 1, 2), Meter.Epsilon));
        var tilted = new PlaneProjectionFinder(new Plane3D(P(1, 2, 3), new Vector3(0, 1, 1)));
        // With the unit normal (0, 1, 1)/√2, the offset (4, 2, 2) has 4/√2 along it; removing that
        // part, (0, 2, 2), leaves (5, 2, 3).
        Assert.True(tilted.GetProjection(P(5, 4, 5)).Equals(P(5, 2, 3), Meter.Epsilon));
    }

    [Fact]
    public void PointInTriangleUsesTheSameSideRule()
    {
        Position3D a = P(0, 0, 0), b = P(2, 0, 0), c = P(0, 2, 0);

        Assert.True(TriangleHelper.PointInTriangle(P(0.5, 0.5, 0), a, b, c));
        // A point on edge ab counts as inside; (1.5, 1.5) has x + y = 3, beyond the hypotenuse x +
        // y = 2.
        Assert.True(TriangleHelper.PointInTriangle(P(1, 0, 0), a, b, c));
        Assert.False(TriangleHelper.PointInTriangle(P(1.5, 1.5, 0), a, b, c));
    }
}
