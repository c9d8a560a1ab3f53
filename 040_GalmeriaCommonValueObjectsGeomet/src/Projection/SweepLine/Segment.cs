/*
 * Pairs a 3D segment's two endpoints with an integer mesh identifier.
 */
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public readonly record struct Segment(Vector3 Start, Vector3 End, int MeshId);
