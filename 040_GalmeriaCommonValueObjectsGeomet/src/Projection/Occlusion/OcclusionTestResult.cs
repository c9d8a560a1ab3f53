/*
 * Immutable result holding an occlusion flag and its occlusion points, which default to an empty
 * list.
 */
#region

using System.Collections.Generic;

#endregion

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

public sealed record OcclusionTestResult
{
    public bool IsOccluded { get; init; }
    public IReadOnlyList<OcclusionPoint> OcclusionPoints { get; init; } = [];
}
