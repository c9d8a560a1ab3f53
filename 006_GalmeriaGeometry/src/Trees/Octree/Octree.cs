/*
 * Provides a spatial index that splits a 3D box into octants, breadth-first. Splitting stops at a
 * depth limit, or when a node holds at most minItemsCount items. A ray query collects the items of
 * every node whose box the ray hits; the items themselves are not tested. An item stored in
 * several octants can appear more than once.
 */
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;

namespace Galmeria.Geometry.Trees.Octree;

[PublicAPI]
public sealed class Octree<T> where T : IOctreeItem
{
    private readonly OctreeNode<T> _root;

    public Octree(IReadOnlyCollection<T> items, BoundingBox3D boundingBox, int minItemsCount)
    {
        ThrowIf.Argument.IsNull(items);
        ThrowIf.Argument.IsNull(boundingBox);

        // Gives the depth at which each leaf would hold about minItemsCount items, plus one. For
        // example, 640 items with a minimum of 10 give log8(64)+1 = 3, so nodes at depths 0 to 3
        // may split.
        var maxDepth = Math.Log((double)items.Count / minItemsCount, 8) + 1;
        _root = new OctreeNode<T>(items, boundingBox, 0);
        var queue = new Queue<OctreeNode<T>>();
        queue.Enqueue(_root);

        while (queue.Any())
        {
            var current = queue.Dequeue();
            if (current.Depth <= maxDepth && current.Items.Count > minItemsCount)
            {
                current.Split();
                // Empty children stay in Children but are never queued, so they remain leaves.
                current.Children
                    .WhereNotNull()
                    .Where(static c => c.Items.Any())
                    .ForEach(c => queue.Enqueue(c));
            }
        }
    }

    /// <summary>
    /// Return all items which intersect ray
    /// </summary>
    [PublicAPI]
    public List<T> Intersect(Vector3D origin, Vector3D direction)
    {
        var queue = new Queue<OctreeNode<T>>();
        queue.Enqueue(_root);

        var result = new List<T>();
        // If the ray misses the root box, nothing below can be hit, so the result is empty.
        if (!_root.BoundingBox.HasIntersectWithRay(origin, direction))
        {
            return result;
        }

        while (queue.Any())
        {
            var current = queue.Dequeue();
            // Split empties Items on inner nodes, so only leaves add items here.
            result.AddRange(current.Items);
            foreach (var child in current.Children)
            {
                if (child is null || !child.BoundingBox.HasIntersectWithRay(origin, direction))
                {
                    continue;
                }

                queue.Enqueue(child);
            }
        }

        return result;
    }
}
