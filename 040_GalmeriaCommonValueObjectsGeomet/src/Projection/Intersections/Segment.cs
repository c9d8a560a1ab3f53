using System.Numerics;

using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// Represents a segment defined by a start and end position, associated with a mesh identifier.
/// </summary>
/// <remarks>
/// The Segment type provides efficient equality comparison, hashing, and string representation for use in collections
/// and value-based scenarios. Equality and hash code calculations are based on all properties.
/// </remarks>
/// <param name="Start">The start position of the segment.</param>
/// <param name="End">The end position of the segment.</param>
/// <param name="MeshId">The identifier of the mesh associated with this segment.</param>
public readonly record struct Segment([UsedImplicitly] Vector3 Start, [UsedImplicitly] Vector3 End, int MeshId);
