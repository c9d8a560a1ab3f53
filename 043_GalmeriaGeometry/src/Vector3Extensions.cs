/*
 * Builds a frame whose Z axis is a given normal, mapping plane coordinates to world coordinates,
 * and its inverse.
 */
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.Geometry;

public static class Vector3Extensions
{
    private const double CoordinateEpsilon = 1e-05;

    public static TransformationMatrixStruct PlaneToWorld(in this Vector3 normal)
    {
        Guard.ThrowIf.Precondition.Failed(!normal.IsZero());

        var zAxis = normal.Normalize();

        // A helper axis parallel to the normal would give a zero cross product, so Y is used when
        // the normal is near ±Z. Example: (0,0,2) gives x=(1,0,0), y=(0,1,0).
        var zeroAxis = Math.Abs(zAxis.X) < CoordinateEpsilon
                    && Math.Abs(zAxis.Y) < CoordinateEpsilon
                ? Vector3.YAxis
                : Vector3.ZAxis;

        var xAxis = zeroAxis.CrossProduct(zAxis).Normalize();
        // Z and X are unit length and perpendicular, so their cross product is already unit
        // length.
        var yAxis = zAxis.CrossProduct(xAxis);

        return new TransformationMatrixStruct(Position3D.Zero, xAxis, yAxis, zAxis);
    }

    public static TransformationMatrixStruct WorldToPlane(in this Vector3 normal) => normal.PlaneToWorld().Inverse();
}
