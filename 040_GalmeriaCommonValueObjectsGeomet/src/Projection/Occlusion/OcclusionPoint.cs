/*
 * Immutable value holding a parameter, a distance to a plane and an occluding triangle.
 */
#region

using Galmeria.Common.ValueObjects.Geometry.Projection.Data;

#endregion

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

public readonly record struct OcclusionPoint(
    float Parameter,
    float DistanceToPlane,
    Triangle3D OccludingTriangle);
