/*
 * Immutable record carrying one read-only list of segments as its result.
 */
using Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

namespace Galmeria.Common.ValueObjects.Geometry.Projection {
	public sealed record ProjectionResult( IReadOnlyList<Segment> VisibleSegments );
}
