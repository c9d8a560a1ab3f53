/*
 * Compares half-edges as undirected edges: two are equal when they join the same two vertex Ids,
 * in either direction.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

using Guard;

internal sealed class HalfEdgeComparer : IEqualityComparer<HalfEdge>
{
    public bool Equals(HalfEdge? x, HalfEdge? y)
    {
        // A null argument compares unequal, even when both are null.
        if (x == null || y == null)
        {
            return false;
        }

        if (x.Source == null || x.Target == null || y.Source == null || y.Target == null)
        {
            return false;
        }

        int minId1 = Math.Min(x.Source.Id, x.Target.Id);
        int maxId1 = Math.Max(x.Source.Id, x.Target.Id);
        int minId2 = Math.Min(y.Source.Id, y.Target.Id);
        int maxId2 = Math.Max(y.Source.Id, y.Target.Id);

        return minId1 == minId2 && maxId1 == maxId2;
    }

    public int GetHashCode(HalfEdge edge)
    {
        // Unlike Equals, which returns false for a missing endpoint, hashing such an edge fails
        // through the guard.
        Guard.ThrowIf
            .Precondition
            .Failed(
                condition: edge is { Source: not null, Target: not null },
                message: "Edge must have source and target vertices");

        int minId = Math.Min(edge.Source.Id, edge.Target.Id);
        int maxId = Math.Max(edge.Source.Id, edge.Target.Id);

        // Hashes the ordered (min, max) pair, so 3→7 and 7→3 hash alike, matching Equals.
        return HashCode.Combine(minId, maxId);
    }
}
