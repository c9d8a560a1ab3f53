/*
 * Immutable value pairing an edge's two 3D endpoints with an integer mesh id.
 */
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection {
	public readonly record struct OriginalEdge( int MeshId, Vector3 Start, Vector3 End );
}
