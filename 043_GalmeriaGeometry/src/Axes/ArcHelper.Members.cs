using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Formulas;

namespace Galmeria.Geometry.Axes;

public static partial class ArcHelper
{
    /// <summary>
    /// Length of the arc from <paramref name="point1"/> to <paramref name="point2"/>, both on the circle, going the way
    /// the circle's frame turns (from the first point through the second to the third of the points that gave it).
    /// </summary>
    internal static Distance ArcLength(Position3D point1, Position3D point2, CircleBy3PointsResult circleData)
    {
        Guard.ThrowIf.Argument.IsNull(circleData);

        // In the circle's own frame the points lie in the XY plane around the origin, so the angle between them is
        // the angle between their position vectors.
        var toCircle = circleData.TransformationMatrix.Inverse();
        var from = ((point1 * toCircle) - Position3D.Zero).ToVector3();
        var to = ((point2 * toCircle) - Position3D.Zero).ToVector3();

        return Distance.CreateOrThrow(circleData.Radius.Meter * ValueObjectsAccess.Radian.ValueInRadian(AngleBetween(from, to).Radian));
    }

    /// <summary>
    /// The circle's frame turned half a turn about the line from its centre to <paramref name="point1"/>: X still
    /// runs to the first point, but the arc now turns clockwise about Z, which is why positions on it are taken at
    /// negated angles (see <see cref="PositionOnArc(Position3D, Position3D, Position3D, CircleBy3PointsResult, Angle)"/>).
    /// </summary>
    internal static TransformationMatrix RotateCircleAroundFirstPoint(Position3D point1, Position3D point2, Position3D point3,
        TransformationMatrixStruct circleTransformation)
    {
        var center = circleTransformation.Translation;
        var xAxis = (point1 - center).Normalize();
        var zAxis = -(point2 - point1).ToVector3().CrossProduct((point3 - point1).ToVector3()).Normalize();

        return new TransformationMatrix(center, xAxis, zAxis.CrossProduct(xAxis), zAxis);
    }

    /// <summary>
    /// Length along the arc through the three points from <paramref name="point1"/> to the arc point nearest to
    /// <paramref name="target"/>. A target beyond the arc's ends gives the nearer end.
    /// </summary>
    internal static Distance LengthToNearestPointOnArc(Position3D target, Position3D point1, Position3D point2, Position3D point3)
    {
        if (!CircleBy3PointsFinder.TryFind(point1, point2, point3, out var circle))
        {
            // No circle passes through collinear points: the arc is the straight line from the first to the third.
            var parameter = Math.Clamp(target.GetProjectionParameterAtLine(point1, point3), 0d, 1d);
            return Distance.CreateOrThrow(point1.DistanceTo(point3).Meter * parameter);
        }

        var toCircle = circle.TransformationMatrix.Inverse();
        var targetOnPlane = (target * toCircle) - Position3D.Zero;
        var start = ((point1 * toCircle) - Position3D.Zero).ToVector3();
        var arcLength = ArcLength(point1, point3, circle);

        // A target on the circle's axis is as near to every arc point as to any other.
        var direction = new Vector3(ValueObjectsAccess.Meter.ValueInMeter(targetOnPlane.X), ValueObjectsAccess.Meter.ValueInMeter(targetOnPlane.Y), 0);
        if (direction.IsZero())
        {
            return Distance.Zero;
        }

        var length = Distance.CreateOrThrow(circle.Radius.Meter * ValueObjectsAccess.Radian.ValueInRadian(AngleBetween(start, direction).Radian));
        if (length.LessThanOrEqual(arcLength, Distance.Epsilon))
        {
            return length;
        }

        return target.DistanceTo(point1).LessThanOrEqual(target.DistanceTo(point3), Distance.Epsilon) ? Distance.Zero : arcLength;
    }
}
