/*
 * Holds an immutable 3D segment between two points, compared by value as a record.
 */
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public sealed record LineSegment3D
{
    public Vector3 Start { get; init; }

    public Vector3 End { get; init; }
}
