using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;

using Position = Galmeria.Common.ValueObjects.Common.Position3D;

namespace Galmeria.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// Represents a k-dimensional tree (KD-Tree) data structure for efficient storage and retrieval of points in
/// three-dimensional space.
/// </summary>
/// <remarks>
/// Provides methods for adding, removing, and searching points in a spatial index, as well as querying for nearest
/// neighbours within a specified radius or up to a certain count. Useful for applications such as 3D search, point
/// clustering, and multidimensional indexing. The handling of duplicate positions is controlled by
/// <see cref="AddDuplicateBehavior"/>. The type arguments enable indexing arbitrary data associated with each position.
/// </remarks>
/// <typeparam name="TValue">The type of value associated with each node in the tree.</typeparam>
[UsedImplicitly]
public sealed class KdTree<TValue> : IKdTree<TValue>
{
    /// <summary>
    /// The values are stored in arrays of length 3.
    /// </summary>
    private const int Dimension = 3;
    /// <summary>
    /// The root node of the k-d tree.
    /// </summary>
    private KdTreeNode<TValue>? _root;

    /// <summary>
    /// Initializes a new instance of the <see cref="KdTree{TValue}"/> class.
    /// </summary>
    /// <param name="addDuplicateBehavior">
    /// Specifies the behavior when attempting to add a duplicate node.
    /// Defaults to <see cref="AddDuplicateBehavior.Error"/> if not specified.
    /// Valid values: <see cref="AddDuplicateBehavior.Error"/>, <see cref="AddDuplicateBehavior.Update"/>, <see cref="AddDuplicateBehavior.Skip"/>.
    /// </param>
    public KdTree(AddDuplicateBehavior addDuplicateBehavior = AddDuplicateBehavior.Error)
    {
        Count = 0;
        AddDuplicateBehavior = addDuplicateBehavior;
    }

    public AddDuplicateBehavior AddDuplicateBehavior { get; }

    public bool Add(in Position position, TValue value)
    {
        var untypedPosition = new UntypedPosition(in position);
        return Add(in untypedPosition, value);
    }

    private bool Add(in UntypedPosition position, TValue value)
    {
        if (_root is null)
        {
            _root = new KdTreeNode<TValue>(in position, value);
            Count++;
            return true;
        }

        var node = new KdTreeNode<TValue>(in position, value);
        // Starts at -1 so the root is compared on axis 0. TryFindValueAt and RemoveAt walk the
        // same axis sequence, and lookups depend on that.
        var level = -1;

        KdTreeNode<TValue>? compareNode = _root;

        while (true)
        {
            level = (level + 1) % Dimension;
            // A duplicate position takes the same path as its stored copy, so it is always met on
            // the way down.
            if (position.Equals(compareNode.UntypedPosition))
            {
                switch (AddDuplicateBehavior)
                {
                    case AddDuplicateBehavior.Skip:
                        return false;
                    case AddDuplicateBehavior.Error:
                        throw new DuplicateNodeException();
                    // Only the value changes; the node keeps its position and Count stays the
                    // same.
                    case AddDuplicateBehavior.Update:
                        compareNode.Value = value;
                        return true;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(AddDuplicateBehavior), AddDuplicateBehavior, "");
                }
            }
            // A result of zero or less selects the left child through the node indexer, so ties on
            // the axis go left.
            var compare = position.Compare(compareNode.UntypedPosition, level);
            var next = compareNode[compare];
            if (next is null)
            {
                // The new node always joins as a leaf. The tree is never rebalanced, so its depth
                // depends on insertion order.
                compareNode[compare] = node;
                break;
            }
            compareNode = next;
        }
        Count++;
        return true;
    }

    /// <summary>
    /// Removal by reinsertion: every descendant of the removed node is collected, unlinked and
    /// added again from the root, which keeps the axis cycle consistent. The cost grows with the
    /// size of the removed subtree.
    /// </summary>
    private void ReadChildNodes(KdTreeNode<TValue> removedNode)
    {
        if (removedNode.IsLeaf)
        {
            return;
        }
        // Breadth First Search (BFS) insertion of the child nodes
        var parentQueue = new Queue<KdTreeNode<TValue>>();
        var currentQueue = new Queue<KdTreeNode<TValue>>();

        if (removedNode.LeftChild is not null)
        {
            currentQueue.Enqueue(removedNode.LeftChild);
        }
        if (removedNode.RightChild is not null)
        {
            currentQueue.Enqueue(removedNode.RightChild);
        }

        while (currentQueue.Count > 0)
        {
            var child = currentQueue.Dequeue();
            parentQueue.Enqueue(child);

            // Visits -1 (left) and then 1 (right) through the indexer.
            for (var compare = -1; compare <= 1; compare += 2)
            {
                var next = child[compare];
                if (next is not null)
                {
                    currentQueue.Enqueue(next);
                    child[compare] = null;
                }
            }
        }

        while (parentQueue.Count > 0)
        {
            var child = parentQueue.Dequeue();
            // Cancels the increment that Add makes, because these nodes are still counted. Their
            // positions are already unique in the tree, so the duplicate branch in Add is not
            // reached.
            Count--;
            Add(child.UntypedPosition, child.Value);
        }
    }

    public void RemoveAt(in Position position)
    {
        var untypedPosition = new UntypedPosition(in position);
        RemoveAt(in untypedPosition);
    }

    /// <summary>
    /// Removing a position that is not stored does nothing.
    /// </summary>
    private void RemoveAt(in UntypedPosition position)
    {
        if (_root is null)
        {
            return;
        }

        KdTreeNode<TValue> parentNode = _root;

        // With the root cleared, the first descendant that is added again becomes the new root.
        if (position.Equals(_root.UntypedPosition))
        {
            _root = null;
            Count--;
            ReadChildNodes(parentNode);
            return;
        }

        var level = -1;
        while (true)
        {
            level = (level + 1) % Dimension;
            var compare = position.Compare(parentNode.UntypedPosition, level);
            var compareNode = parentNode[compare];
            if (compareNode is null)
            {
                return;
            }

            // After unlinking, the loop goes on from the same parent. It then either finds an
            // empty slot and returns, or finds a re-added node and descends until it reaches an
            // empty slot.
            if (position.Equals(compareNode.UntypedPosition))
            {
                parentNode[compare] = null;
                Count--;
                ReadChildNodes(compareNode);
            }
            else
            {
                parentNode = compareNode;
            }
        }
    }

    /// <summary>
    /// Returns at most <paramref name="count"/> nearest neighbours.
    /// </summary>
    /// <param name="position">The position to find points around.</param>
    /// <param name="count">The max point count.</param>
    /// <returns>An enumerable containing points around the position.</returns>
    public IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position position, int count) =>
        GetNearestNeighbours(in position, Meter.MaxValue, count);

    /// <summary>
    /// Returns closest neighbour to given <paramref name="position"/>.
    /// </summary>
    /// <param name="position">The position to find nearest position.</param>
    /// <param name="nearestNeighbour">When this method returns, contains the nearest neighbour, if found; otherwise, null.</param>
    /// <returns>true if a nearest neighbour was found; otherwise, false.</returns>
    public bool TryGetNearestNeighbour(in Position position, [MaybeNullWhen(false)] out KdTreeNode<TValue> nearestNeighbour) =>
        TryGetNearestNeighbour(in position, Meter.MaxValue, out nearestNeighbour);

    /// <summary>
    /// Returns closest neighbour to given <paramref name="position"/> within a given <paramref name="radius"/>.
    /// </summary>
    /// <param name="position">The position to find nearest neighbour to.</param>
    /// <param name="radius">The search radius.</param>
    /// <param name="nearestNeighbour">When this method returns, contains the nearest neighbour, if found; otherwise, null.</param>
    /// <returns>true if a nearest neighbour was found; otherwise, false.</returns>
    public bool TryGetNearestNeighbour(in Position position,
        in Meter radius, [MaybeNullWhen(false)] out KdTreeNode<TValue> nearestNeighbour)
    {
        // Guards the null-forgiving use of _root below.
        if (Count == 0)
        {
            nearestNeighbour = null;
            return false;
        }
        var nearestNeighbours = new SingleNearestNeighbour<KdTreeNode<TValue>>();

        var maxSearchRadiusSquared = GetRadiusSquared(in radius);
        AddNearestNeighbours(_root!, new UntypedPosition(in position),
            UntypedBoundingBox.Infinite(), 0, nearestNeighbours, maxSearchRadiusSquared);

        // The single-item list reports capacity reached only once a node within the radius has
        // been added.
        if (!nearestNeighbours.IsCapacityReached)
        {
            nearestNeighbour = null;
            return false;
        }
        nearestNeighbour = nearestNeighbours.GetNearestNeighbour();
        return true;
    }

    /// <summary>
    /// Searches the nearer subtree first. The further subtree is searched only if its box is within
    /// the radius and, once the list is full, could beat the current furthest distance. The node
    /// itself is offered last. All distances here and in the lists are squared.
    /// </summary>
    private static void AddNearestNeighbours(KdTreeNode<TValue> node, in UntypedPosition target, in UntypedBoundingBox rect,
        int depth, INearestNeighbourList<KdTreeNode<TValue>> nearestNeighbours, double maxSearchRadiusSquared)


    {
        // Also ends the recursion for a missing further child passed with the null-forgiving
        // operator, and for an empty tree in RadialSearch.
        if (node is null)
        {
            return;
        }

        var level = depth % Dimension;

        // The left box takes the node coordinate as its maximum on this axis, and the right box
        // takes it as its minimum.
        var leftRect = rect.ChangeMaxPosition(node.UntypedPosition, level);
        var rightRect = rect.ChangeMinPosition(node.UntypedPosition, level);

        KdTreeNode<TValue>? nearerNode;
        UntypedBoundingBox nearerRect;

        KdTreeNode<TValue>? furtherNode;
        UntypedBoundingBox furtherRect;

        // Uses the same tie rule as insertion: zero or less means the left side.
        if (target.Compare(node.UntypedPosition, level) <= 0)
        {
            nearerNode = node.LeftChild;
            nearerRect = leftRect;

            furtherNode = node.RightChild;
            furtherRect = rightRect;
        }
        else
        {
            nearerNode = node.RightChild;
            nearerRect = rightRect;

            furtherNode = node.LeftChild;
            furtherRect = leftRect;
        }

        if (nearerNode is not null)
        {
            AddNearestNeighbours(nearerNode, target, nearerRect, depth + 1, nearestNeighbours, maxSearchRadiusSquared);
        }

        // The distance to the closest point of the further box is a lower bound for every point in
        // that subtree.
        var closestPoint = furtherRect.GetClosestPoint(target);

        var distanceSquared = target.DistanceSquare(closestPoint);

        if (distanceSquared <= maxSearchRadiusSquared)
        {
            if (nearestNeighbours.IsCapacityReached)
            {
                // Strictly less, so a subtree that can at best tie the current furthest distance
                // is skipped.
                if (distanceSquared < nearestNeighbours.GetFurtherestDistance())
                {
                    AddNearestNeighbours(furtherNode!, target, furtherRect, depth + 1, nearestNeighbours,
                        maxSearchRadiusSquared);
                }
            }
            else
            {
                AddNearestNeighbours(furtherNode!, target, furtherRect, depth + 1, nearestNeighbours,
                    maxSearchRadiusSquared);
            }
        }

        distanceSquared = target.DistanceSquare(node.UntypedPosition);

        if (distanceSquared <= maxSearchRadiusSquared)
        {
            nearestNeighbours.Add(node, distanceSquared);
        }
    }

    /// <summary>
    /// Returns nearest neighbours within a given <paramref name="radius"/>.
    /// </summary>
    /// <param name="center">The center position to find points around.</param>
    /// <param name="radius">The search radius.</param>
    /// <returns>A collection containing points around the <paramref name="center"/>.</returns>
    public IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position center, in Meter radius) =>
        RadialSearch(in center, in radius, new NearestNeighbourList<KdTreeNode<TValue>>());

    /// <summary>
    /// Returns nearest neighbours within a given <paramref name="radius"/> with at most <paramref name="count"/> points.
    /// </summary>
    /// <param name="center">The center position to find points around.</param>
    /// <param name="radius">The search radius.</param>
    /// <param name="count">The max point count.</param>
    /// <returns>A collection containing the nearest points around the <paramref name="center"/>.</returns>
    public IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position center, in Meter radius, int count)
    {
        ThrowIf.Argument.Negative(count);

        // A count above Count is clamped, so a count of zero or an empty tree returns an empty
        // array without searching.
        if (count > Count)
        {
            count = Count;
        }

        INearestNeighbourList<KdTreeNode<TValue>> nearestNeighbours;

        switch (count)
        {
            case 0:
                return Array.Empty<KdTreeNode<TValue>>();
            // A single neighbour needs no queue.
            case 1:
                nearestNeighbours = new SingleNearestNeighbour<KdTreeNode<TValue>>();
                break;
            default:
                nearestNeighbours = new NearestNeighbourList<KdTreeNode<TValue>>(count);
                break;
        }

        return RadialSearch(in center, in radius, nearestNeighbours);
    }

    /// <summary>
    /// Returns items ordered by distance. The unlimited list returns every node within the radius.
    /// </summary>
    private IEnumerable<KdTreeNode<TValue>> RadialSearch(in Position center, in Meter radius, INearestNeighbourList<KdTreeNode<TValue>> nearestNeighbours)
    {
        var maxSearchRadiusSquared = GetRadiusSquared(in radius);
        AddNearestNeighbours(_root!, new UntypedPosition(in center), UntypedBoundingBox.Infinite(), 0, nearestNeighbours, maxSearchRadiusSquared);
        return nearestNeighbours.GetOrderedItems();
    }

    /// <summary>
    /// Squared once so comparisons need no square roots; for example, 2 m gives 4.
    /// </summary>
    private static double GetRadiusSquared(in Meter radius)
    {
        var r = ValueObjectsAccess.Meter.ValueInMeter(radius);
        return r * r;
    }

    public int Count { get; private set; }

    /// <summary>
    /// Follows the same axis sequence as Add and tests equality before stepping down. Reaching an
    /// empty slot means the position is absent.
    /// </summary>
    public bool TryFindValueAt(in Position position, [MaybeNullWhen(false)] out TValue value)
    {
        KdTreeNode<TValue>? node = _root;
        var level = -1;
        var untypedPosition = new UntypedPosition(position);
        while (true)
        {
            if (node is null)
            {
                value = default;
                return false;
            }

            if (untypedPosition.Equals(node.UntypedPosition))
            {
                value = node.Value;
                return true;
            }

            level = (level + 1) % Dimension;

            int compare = untypedPosition.Compare(node.UntypedPosition, level);

            node = node[compare];
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when no node holds the position.
    /// </summary>
    public TValue FindValueAt(in Position position)
    {
        if (TryFindValueAt(position, out var value))
        {
            return value;
        }

        throw new InvalidOperationException();
    }

    /// <summary>
    /// Scans every node breadth first using object.Equals, so the cost is linear. When several
    /// nodes hold equal values, the shallowest match wins.
    /// </summary>
    public bool TryFindValue(TValue value, out Position position)
    {
        if (_root is null)
        {
            position = default;
            return false;
        }

        // Breadth First Search (BFS) over the nodes
        var queue = new Queue<KdTreeNode<TValue>>();

        queue.Enqueue(_root);

        while (queue.Count > 0)
        {
            var node = queue.Dequeue();

            if (Equals(node.Value, value))
            {
                position = node.Position;
                return true;
            }

            for (var compare = -1; compare <= 1; compare += 2)
            {
                var childNode = node[compare];
                if (childNode is not null)
                {
                    queue.Enqueue(childNode);
                }
            }
        }
        position = default;
        return false;
    }

    public Position FindValue(TValue value)
    {
        if (TryFindValue(value, out var position))
        {
            return position;
        }

        throw new InvalidOperationException();
    }

    #region Explicit interface implementations

    bool IKdTree<TValue>.Add(in Position position, TValue value) => Add(in position, value);

    bool IKdTree<TValue>.TryFindValueAt(in Position position, out TValue? value) => TryFindValueAt(in position, out value);

    TValue IKdTree<TValue>.FindValueAt(in Position position) => FindValueAt(in position);

    IEnumerable<KdTreeNode<TValue>> IKdTree<TValue>.GetNearestNeighbours(in Position position, in Meter radius, int count) => GetNearestNeighbours(in position, in radius, count);

    IEnumerable<KdTreeNode<TValue>> IKdTree<TValue>.GetNearestNeighbours(in Position center, in Meter radius) => GetNearestNeighbours(in center, in radius);

    void IKdTree<TValue>.RemoveAt(in Position position) => RemoveAt(in position);

    IEnumerable<KdTreeNode<TValue>> IKdTree<TValue>.GetNearestNeighbours(in Position position, int count) => GetNearestNeighbours(position, count);

    bool IKdTree<TValue>.TryGetNearestNeighbour(in Position position, out KdTreeNode<TValue>? nearestNeighbour) => TryGetNearestNeighbour(position, out nearestNeighbour);

    bool IKdTree<TValue>.TryGetNearestNeighbour(in Position position, in Meter radius, out KdTreeNode<TValue>? nearestNeighbour) => TryGetNearestNeighbour(position, radius, out nearestNeighbour);

    #endregion
}
