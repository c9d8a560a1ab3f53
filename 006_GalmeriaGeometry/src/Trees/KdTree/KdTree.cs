/*
 * Implements a two-dimensional k-d tree over generic points; only the X and Y coordinates are
 * read. The tree is built breadth-first by splitting nodes at the mean coordinate, with the axis
 * alternating, down to a depth of ln(n). A k-nearest query runs best-first: a min-heap holds
 * unvisited subtrees keyed by the squared distance to their region, and a max-heap holds the best
 * candidates so far.
 */
using Galmeria.Collections.Heap;

namespace Galmeria.Geometry.Trees.KdTree;

[PublicAPI]
public sealed class KdTree<TPoint, TValue>
{
    private readonly IPointOperations<TPoint> _pointOperations;
    private readonly KdTreeNode<TPoint, TValue> _root;

    public KdTree(IReadOnlyList<KdTreeElement<TPoint, TValue>> elements, IPointOperations<TPoint> pointOperations)
    {
        ThrowIf.Argument.IsNullOrEmpty(elements);
        ThrowIf.Argument.IsNull(pointOperations);

        _pointOperations = pointOperations;
        // This is the natural logarithm. For example, 100 elements give about 4.6, so nodes at
        // depths 1 to 4 are split and the leaves sit at depth 5. A single element gives 0, so the
        // root stays a leaf.
        var maxDepth = Math.Log(elements.Count);
        _root = new KdTreeNode<TPoint, TValue>(elements, new SpaceRectangle<TPoint>(pointOperations), pointOperations,
            true, 1);
        var queue = new Queue<KdTreeNode<TPoint, TValue>>();
        queue.Enqueue(_root);

        while (queue.Any())
        {
            var current = queue.Dequeue();
            // The split is decided by depth alone, not by element count.
            if (current.Depth <= maxDepth)
            {
                current.Split();
                ThrowIf.Precondition.Failed(current.Right != null, "current.Right == null");
                ThrowIf.Precondition.Failed(current.Left != null, "current.Left == null");

                queue.Enqueue(current.Right!);
                queue.Enqueue(current.Left!);
            }
        }
    }

    /// <summary>
    /// Return list of a given count elements with the lowest distance to the point.
    /// </summary>
    [PublicAPI]
    [Pure]
    public MaxHeap<KdTreeElement<TPoint, TValue>> GetNearestPoints(TPoint point, int pointsCount)
    {
        var nodesHeap = new MinHeap<KdTreeNode<TPoint, TValue>>();
        var pointsHeap = new MaxHeap<KdTreeElement<TPoint, TValue>>();
        // The root's key is 0 because the root region is unbounded and contains every point.
        nodesHeap.Add(0.0, _root);
        while (nodesHeap.Size > 0)
        {
            // Takes the pending node with the dominating key, which for a MinHeap is the closest
            // region.
            var node = nodesHeap.ExtractDominating();
            while (node.IsLeaf == false)
            {
                // Descends to the child on the query's side and considers the sibling for later.
                // The sibling is queued while fewer than pointsCount candidates exist, or when its
                // region is nearer than the current worst candidate.
                SplitNode(node, point, out node, out var opposite);

                var sqDist = opposite.SpaceRectangle.SquareDistanceTo(point);
                if (pointsHeap.Size < pointsCount ||
                    sqDist < _pointOperations.SquareDistanceBetween(pointsHeap.GetDominating().Point, point))
                {
                    nodesHeap.Add(sqDist, opposite);
                }
            }

            for (var i = 0; i < node.Elements.Count; ++i)
            {
                var pointValue = node.Elements[i];
                var sqDist = _pointOperations.SquareDistanceBetween(pointValue.Point, point);
                // Fills the heap up to pointsCount first. After that, a closer element replaces
                // the dominating (farthest) candidate.
                if (pointsHeap.Size < pointsCount)
                {
                    pointsHeap.Add(sqDist, pointValue);
                }
                else if (sqDist < _pointOperations.SquareDistanceBetween(pointsHeap.GetDominating().Point, point))
                {
                    pointsHeap.ExtractDominating();
                    pointsHeap.Add(sqDist, pointValue);
                }
            }
        }

        // The heap holds at most pointsCount elements, keyed by squared distance.
        return pointsHeap;
    }

    private void SplitNode(KdTreeNode<TPoint, TValue> node, TPoint point, out KdTreeNode<TPoint, TValue> current,
        out KdTreeNode<TPoint, TValue> opposite)
    {
        bool chooseLeft;

        if (node.SplitByX)
        {
            // A strict less-than sends ties right, matching how Split partitions elements.
            chooseLeft = _pointOperations.GetCoordinate(point, Axis.X) < node.SplitValue;
        }
        else
        {
            chooseLeft = _pointOperations.GetCoordinate(point, Axis.Y) < node.SplitValue;
        }

        ThrowIf.Precondition.Failed(node.Right != null, "node.Right == null");
        ThrowIf.Precondition.Failed(node.Left != null, "node.Left == null");

        if (chooseLeft)
        {
            current = node.Left!;
            opposite = node.Right!;
        }
        else
        {
            current = node.Right!;
            opposite = node.Left!;
        }
    }
}
