/*
 * Immutable record holding two Vector3 endpoints and an integer MeshId.
 */
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public sealed record VisibleSegment(
    Vector3 Start,
    Vector3 End,
    int MeshId);
