/*
 * Extension methods on Position3D for point-to-line, point-to-plane and per-axis work. The line
 * methods unwrap each Meter coordinate to a raw double and build a direction vector from two
 * points or take one given. They then all go through the private GetProjectionParameterAtLine,
 * which returns the position along the line as a multiple of that direction. NearestPointAtLine
 * turns that parameter back into a point, and IsOnSegmentLine builds on NearestPointAtLine.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;
using System;

namespace Galmeria.Geometry;

public static class Position3DExtensions
{
    /// <summary>
    /// Squared-length tolerance as a raw double, so the squared length of a direction (a sum of
    /// squared meter values) can be compared in the same units.
    /// </summary>
    private static readonly double EpsilonInSquareMeters = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(SquareMeter.Epsilon);

    /// <summary>
    /// The plane is read from a transformation: its translation is a point on the plane and its Z
    /// axis is the normal. A null plane throws before any distance is computed.
    /// </summary>
    public static bool IsOnPlane(this Position3D target, TransformationMatrix plane)
    {
        Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
        var distance = PlaneGeometryHelper.GetDistanceFromPointToPlane(plane.Translation, plane.ZAxis(), target);
        return distance.Equals(Meter.Zero, Meter.Epsilon);
    }

    /// <summary>
    /// The direction need not be unit length, because the shared helper divides by its squared
    /// length.
    /// </summary>
    public static Position3D NearestPointAtLine(
        in this Position3D target, in Position3D pointOnLine, in Vector3 direction) => NearestPointAtLine(
            target, pointOnLine, direction.X, direction.Y, direction.Z);

    /// <summary>
    /// With the direction taken as second minus first, the result is 0 at the first point and 1 at
    /// the second. Values outside [0, 1] lie beyond the segment.
    /// </summary>
    public static double GetProjectionParameterAtLine(in this Position3D target, in Position3D firstLinePoint, in Position3D secondLinePoint)
    {
        var lineDirectionX = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.X) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.X);
        var lineDirectionY = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Y) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Y);
        var lineDirectionZ = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Z) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Z);
        return GetProjectionParameterAtLine(target, firstLinePoint, lineDirectionX, lineDirectionY, lineDirectionZ);
    }

    public static Position3D NearestPointAtLine(in this Position3D target, in Position3D firstLinePoint, in Position3D secondLinePoint)
    {
        var lineDirectionX = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.X) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.X);
        var lineDirectionY = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Y) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Y);
        var lineDirectionZ = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Z) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Z);
        return NearestPointAtLine(target, firstLinePoint, lineDirectionX, lineDirectionY, lineDirectionZ);
    }

    /// <summary>
    /// Computes t = d·(target − p) / |d|². Example: p=(0,0,0), d=(2,0,0), target=(1,5,0) gives dot
    /// 2, squared length 4, so t=0.5.
    /// </summary>
    private static double GetProjectionParameterAtLine(in Position3D target, in Position3D pointOnLine,
        double lineDirectionX, double lineDirectionY, double lineDirectionZ)
    {
        var sizeOfLineInSquareMeters = lineDirectionX * lineDirectionX + lineDirectionY * lineDirectionY + lineDirectionZ * lineDirectionZ;

        // A direction of near-zero length, such as two coincident line points, has no defined
        // projection, so it throws ArgumentException instead of dividing by almost zero.
        if (sizeOfLineInSquareMeters.IsZero(EpsilonInSquareMeters))
            throw new ArgumentException("Line is zero size.");

        var xComponentToTarget = ValueObjectsAccess.Meter.ValueInMeter(target.X) - ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.X);
        var yComponentToTarget = ValueObjectsAccess.Meter.ValueInMeter(target.Y) - ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Y);
        var zComponentToTarget = ValueObjectsAccess.Meter.ValueInMeter(target.Z) - ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Z);

        return (lineDirectionX * xComponentToTarget + lineDirectionY * yComponentToTarget + lineDirectionZ * zComponentToTarget) / sizeOfLineInSquareMeters;
    }

    /// <summary>
    /// Returns p + t·d. Continuing the example where t=0.5, this gives (0,0,0) + (2,0,0)·0.5 =
    /// (1,0,0), the foot of the perpendicular from (1,5,0).
    /// </summary>
    private static Position3D NearestPointAtLine(in Position3D target, in Position3D pointOnLine,
        double lineDirectionX, double lineDirectionY, double lineDirectionZ)
    {
        var multiplicator = GetProjectionParameterAtLine(target, pointOnLine, lineDirectionX, lineDirectionY, lineDirectionZ);

        var x = ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.X) + lineDirectionX * multiplicator;
        var y = ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Y) + lineDirectionY * multiplicator;
        var z = ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Z) + lineDirectionZ * multiplicator;

        return new Position3D(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z));
    }

    /// <summary>
    /// Coincident endpoints make this throw, because NearestPointAtLine rejects a zero-length line.
    /// </summary>
    public static bool IsOnSegmentLine(in this Position3D target, in Position3D firstLinePoint, in Position3D secondLinePoint)
    {
        var nearestPoint = target.NearestPointAtLine(firstLinePoint, secondLinePoint);
        // The first check puts the target on the infinite line within Meter.Epsilon. Only then,
        // because && short-circuits, does InInterval check it against the two endpoints.
        return nearestPoint.Equals(target, Meter.Epsilon) && target.InInterval(firstLinePoint, secondLinePoint);
    }

    /// <summary>
    /// Replaces one coordinate with the fixed value and keeps the other two. The result is the
    /// projection onto the plane perpendicular to that axis at that value.
    /// </summary>
    public static Position3D GetProjection(in this Position3D target, CoordinateAxisKind coordinateAxisKind, Meter fixedCoordinateAxisValue)
    {
        return coordinateAxisKind switch {
            CoordinateAxisKind.X => new Position3D(fixedCoordinateAxisValue, target.Y, target.Z),
            CoordinateAxisKind.Y => new Position3D(target.X, fixedCoordinateAxisValue, target.Z),
            CoordinateAxisKind.Z => new Position3D(target.X, target.Y, fixedCoordinateAxisValue),
            _ => throw new ArgumentOutOfRangeException(nameof(coordinateAxisKind), coordinateAxisKind, null),
        };
    }

    /// <summary>
    /// The unit tangent at a point of a circle around the origin in the XY plane, pointing clockwise about Z:
    /// (y, −x, 0) / r. ArcHelper places positions at negated angles, so this is the way along the arc.
    /// </summary>
    public static Vector3 ComputeTangent(in this Position3D position)
    {
        // The position's Z is ignored, so a point off the XY plane gets the tangent of its
        // projection. Example: (1,0,z) gives (0,−1,0).
        return new Vector3(ValueObjectsAccess.Meter.ValueInMeter(position.Y), -ValueObjectsAccess.Meter.ValueInMeter(position.X), 0).Normalize();
    }

    /// <summary>
    /// Reads the same axis that GetProjection writes. Any enum value other than X, Y or Z throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static Meter GetCoordinateValue(in this Position3D target, CoordinateAxisKind coordinateAxisKind)
    {
        return coordinateAxisKind switch {
            CoordinateAxisKind.X => target.X,
            CoordinateAxisKind.Y => target.Y,
            CoordinateAxisKind.Z => target.Z,
            _ => throw new ArgumentOutOfRangeException(nameof(coordinateAxisKind), coordinateAxisKind, null)
        };
    }
}
