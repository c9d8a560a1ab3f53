/*
 * Places points and local frames on a circular arc given by three points. The public PositionOnArc
 * takes a point at a negated angle on a circle of the arc's radius in the circle's local XY plane
 * and builds a frame whose Z axis is the tangent there. It then puts the circle matrix from
 * RotateCircleAroundFirstPoint to the left of that frame. GetSegmentMiddlePoint finds the circle
 * through a segment and samples it at half the angle from the start to a new end point.
 * AngleBetween for points turns an arc length into an angle.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.GraphicPrimitives;
using Galmeria.Common.ValueObjects.Formulas;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Geometry.Axes;

public static partial class ArcHelper
{
    public static TransformationMatrix PositionOnArc(Position3D point1, Position3D point2, Position3D point3,
        CircleBy3PointsResult circleData, Angle newArcAngle)
    {
        Guard.ThrowIf.Argument.IsNull(circleData);

        // The angle is negated before sampling. With radius 2 m and 90°, the point is (0, -2 m,
        // 0).
        var position = PositionOnArc(circleData.Radius, -newArcAngle);
        var tangentDirection = position.ComputeTangent();
        var transformation = TransformationAlongVector(position, tangentDirection);

        // The circle placement matrix is on the left and the local tangent frame is on the right.
        // Swapping the operands changes the result.
        return RotateCircleAroundFirstPoint(point1, point2, point3, circleData.TransformationMatrix) * transformation;
    }

    /// <summary>
    /// Note: works properly only with trusted segments because doesn't check they are on arc actually
    /// </summary>
    internal static Position3D GetSegmentMiddlePoint(
        (Position3D Start, Position3D Intermediate, Position3D End) segment, Position3D newEndPoint)
    {
        var (point1, point2, point3) = segment;

        // TryFind takes the points by ref. When no circle is found, the new end point itself is
        // returned as the middle point.
        if (!CircleBy3PointsFinder.TryFind(ref point1, ref point2, ref point3, out var arcData))
        {
            return newEndPoint;
        }

        // Half of the angle from the segment start to the new end point gives the arc's midpoint.
        // For example, a quarter circle to the new end gives 45°.
        var lenAngle = AngleBetween(point1, newEndPoint, arcData) / 2;
        var middlePointOnArc = PositionOnArc(point1, point2, point3, arcData, lenAngle);

        // Only the origin of the frame is kept, and its axes are dropped.
        return middlePointOnArc.Translation;
    }

    private static Position3D PositionOnArc(Length radius, Angle angle)
    {
        // The point is (r·cos a, r·sin a, 0), so it always lies in the local plane z = 0.
        var x = radius * Angle.Cos(angle);
        var y = radius * Angle.Sin(angle);
        var z = Meter.Zero;

        return new Position3D(x, y, z);
    }

    public static TransformationMatrix TransformationAlongVector(Position3D position, Vector3 direction)
    {
        // The X axis is perpendicular to both the tangent and the global Z axis. When the
        // direction is parallel to Z, this cross product is near zero, and the chosen zero-vector
        // strategy with epsilon 1e-5 decides how Normalize handles it.
        var xAxis = direction.CrossProduct(Vector3.ZAxis);
        const ZeroVectorStrategy validationStrategy = ZeroVectorStrategy.SameZeroVectorForPositiveAndNegativeNormLength;
        const double epsilon = 1e-5;
        var normalizedXAxis = xAxis.Normalize(validationStrategy, epsilon);
        // Y completes the frame from the direction and the normalized X. The direction itself is
        // passed as the frame's fourth axis.
        var yAxis = direction.CrossProduct(normalizedXAxis);

        return new TransformationMatrix(ref position, ref normalizedXAxis, ref yAxis, ref direction);
    }

    /// <summary>
    /// Maps the signed angle into [0, 2π), so a signed -90° becomes 270°.
    /// </summary>
    private static Angle AngleBetween(Vector3 from, Vector3 to)
    {
        const double angleEpsilon = 1e-5;

        var angleBetween = from.SignedAngleTo(to, angleEpsilon);

        if (angleBetween.LessThan(Angle.Zero, Angle.Epsilon))
        {
            angleBetween += Angle.TwoPi;
        }

        return angleBetween;
    }

    internal static Angle AngleBetween(Position3D point1, Position3D point2, CircleBy3PointsResult circleData)
    {
        Guard.ThrowIf.Argument.IsNull(circleData);

        var radius = circleData.Radius;

        var length1To2 = ArcLength(point1, point2, circleData);

        // The arc length over the circumference, times 2π, gives the angle. An arc of π·r/2 on
        // radius r gives 0.25 · 2π = π/2.
        return length1To2.Meter / (radius.Meter * 2d * Math.PI) * Angle.TwoPi;
    }
}
