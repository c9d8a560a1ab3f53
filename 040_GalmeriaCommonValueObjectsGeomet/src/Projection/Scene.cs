/*
 * Immutable record holding a read-only mesh list; the occlusion detector builds its spatial index
 * from it.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection {
	public sealed record Scene( IReadOnlyList<Mesh> Meshes );
}
