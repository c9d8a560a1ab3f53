/*
 * Adds ToBvh extension methods that build a BvhAccelerator from a triangle array or a read-only
 * list.
 */
using Galmeria.Common.ValueObjects.Geometry.Projection.Data;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

public static class Extensions
{
    public static BvhAccelerator ToBvh(this Triangle3D[] triangles) =>
        new (triangles);

    public static BvhAccelerator ToBvh(
        this IReadOnlyList<Triangle3D> triangles) =>
        new(triangles);
}
