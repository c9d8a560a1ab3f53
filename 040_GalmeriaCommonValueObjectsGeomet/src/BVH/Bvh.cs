/*
 * Stores values with axis-aligned boxes in a binary tree whose inner nodes hold the union of their
 * children's boxes, and answers box and point queries by walking only into intersecting nodes.
 * Each stored box is first widened by the intersection tolerance on every side. A dictionary maps
 * each value to its leaf, so Contains, Remove and AddOrUpdate find it without searching the tree.
 * The bulk constructor builds the tree top-down by median splits, while Add inserts a new leaf
 * beside the existing node whose merge adds the least total volume. Removal moves the sibling into
 * the parent's place and refreshes boxes upward until one stops changing.
 */
using System.Buffers;
using System.Collections;

namespace Galmeria.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// Bounding Volume Hierarchy, optimized for performance and low memory usage.
/// </summary>
/// <remarks>
/// This implementation is not thread-safe.
/// </remarks>
[PublicAPI]
public sealed class Bvh<T>
{
    /// <summary>
    /// Margin in meters added to every side of each stored box. Queries are not widened, so with
    /// 0.5 a point lying 0.4 beyond a box face still reaches that value.
    /// </summary>
    private readonly double _intersectionTolerance;

    /// <summary>
    /// Backing field of Root, written only through the Root setter so that a promoted node's stale
    /// Parent link is cleared.
    /// </summary>
    [Obsolete("Use property Root instead")]
    private BvhNode<T>? _root;

    /// <summary>
    /// Constructor
    /// </summary>
    public Bvh() : this(Meter.Zero) { }

    /// <summary>
    /// Maps each stored value to its leaf, using T's equality; Count and Values are read from here,
    /// and a duplicate value makes Dictionary.Add throw.
    /// </summary>
    private readonly Dictionary<T, BvhNode<T>> _valuesToNodes = new();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="intersectionTolerance">Intersection tolerance for the nodes.</param>
    /// <remarks>Greater intersection tolerance will lead to slower queries and smaller memory usage</remarks>
    public Bvh(Meter intersectionTolerance)
    {
        // Converted once to a plain double in meters for the untyped box arithmetic.
        _intersectionTolerance = ValueObjectsAccess.Meter.ValueInMeter(intersectionTolerance);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="values">Nodes initial storage.</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="values"/> is null.</exception>
    public Bvh(IEnumerable<BvhValue<T>> values) : this(values, Meter.Zero) { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="values">Nodes initial storage.</param>
    /// <param name="intersectionTolerance">Intersection tolerance for the nodes.</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="values"/> is null.</exception>
    /// <remarks>Greater intersection tolerance will lead to slower queries and smaller memory usage</remarks>
    public Bvh(IEnumerable<BvhValue<T>> values, Meter intersectionTolerance) : this(intersectionTolerance)
    {
        Guard.ThrowIf.Argument.IsNull(values);

        // The list is cleared when it goes back to the pool; the partitioning below reorders its
        // items in place.
        using var _ = ListPool<BvhUntypedValue<T>>.Instance.GetHandler(out var storageList);
        foreach (var (value, boundingBox) in values)
        {
            storageList.Add(new BvhUntypedValue<T>(value, ToUntypedBoundingBoxWithTolerance(boundingBox)));
        }

        // An empty input leaves Root null, the same as the parameterless constructor.
        if (storageList.Count == 0)
        {
            return;
        }

        // A single value becomes the root leaf directly, since SplitAt needs at least two items.
        if (storageList.Count == 1)
        {
            var onlyOneValue = storageList[0];
            Root = CreateAndRememberLeafNode(onlyOneValue.Value, onlyOneValue.BoundingBox);
            return;
        }

        // Each entry pairs a still-empty node with the slice of values it must cover; the explicit
        // stack avoids recursion.
        using var __ = StackPool<(BvhNode<T> Node, NonEmptyBvhValuesListSegment<T>)>.Instance.GetHandler(out var nodesStack);
        // Every node is pushed here after its parent, so popping later visits children before
        // parents and each union is built from child boxes that are already final.
        using var ___ = StackPool<BvhNode<T>>.Instance.GetHandler(out var boundingBoxRecalculationStack);
        boundingBoxRecalculationStack.EnsureCapacity(storageList.Count);

        Root = new BvhNode<T>();
        nodesStack.Push((Root, new NonEmptyBvhValuesListSegment<T>(storageList)));
        boundingBoxRecalculationStack.Push(Root);

        while (nodesStack.Count > 0)
        {
            var (node, segment) = nodesStack.Pop();
            // One value left: the node becomes a leaf and is registered in the dictionary.
            if (segment.Count == 1)
            {
                SetupAndRememberLeafNode(node, segment[0]);
                continue;
            }

            // Two values split 1 and 1 directly; larger segments are partitioned around the median
            // center on the axis of widest center spread.
            var splitIndex = segment.Count == 2 ? 1 : SplitCentersAlongGreatestAxis(in segment);
            // Split 0 happens when no center lies below the median: centers 5, 5, 5 give 0, then
            // the fallback 3 / 2 = 1 keeps both halves non-empty as SplitAt requires.
            if (splitIndex == 0 || splitIndex == segment.Count) // if unable to split, split in half
            {
                splitIndex = segment.Count / 2;
            }

            // Both halves view the same storageList; the partition above already placed the first
            // splitIndex items on the left.
            var (first, second) = segment.SplitAt(splitIndex);
            node.FirstChild = new BvhNode<T>();
            node.SecondChild = new BvhNode<T>();

            nodesStack.Push((node.FirstChild, first));
            nodesStack.Push((node.SecondChild, second));

            boundingBoxRecalculationStack.Push(node.FirstChild);
            boundingBoxRecalculationStack.Push(node.SecondChild);
        }

        // Leaves return false and keep their box, while inner nodes take the union of their
        // children, which were popped and finished earlier.
        while (boundingBoxRecalculationStack.TryPop(out var invalidatedNode))
        {
            invalidatedNode.InvalidateBoundingBox();
        }
    }

    /// <summary>
    /// Null when the tree is empty. Setting it clears the new root's Parent, which matters when a
    /// sibling is promoted after a removal.
    /// </summary>
    internal BvhNode<T>? Root
    {
        get => _root;
        private set
        {
            _root = value;
            _root?.ResetParent();
        }
    }

    /// <summary>
    /// Count of values stored in the BVH.
    /// </summary>
    public int Count
    {
        get => _valuesToNodes.Count;
    }

    /// <summary>
    /// All values stored in the BVH.
    /// </summary>
    public IEnumerable<T> Values
    {
        // Dictionary keys, enumerated in no tree order.
        get => _valuesToNodes.Keys;
    }

    /// <summary>
    /// Check if <paramref name="value"/> was added to this BVH.
    /// </summary>
    [Pure]
    public bool Contains(T value)
    {
        return _valuesToNodes.ContainsKey(value);
    }

    /// <summary>
    /// Try to get bounding box of particular <paramref name="value"/>.
    /// </summary>
    [Pure]
    public bool TryGetBoundingBox(T value, out BoundingBox3D boundingBox)
    {
        if (!_valuesToNodes.TryGetValue(value, out var node))
        {
            boundingBox = default;
            return false;
        }

        // The returned box is the stored one, already widened by the tolerance.
        boundingBox = node.BoundingBox.ToBoundingBox3D();
        return true;
    }

    /// <summary>
    /// Try to get bounding box of all values in this BVH.
    /// </summary>
    [Pure]
    public bool TryGetSceneBoundingBox(out BoundingBox3D boundingBox)
    {
        if (Root is null)
        {
            boundingBox = default;
            return false;
        }

        // The root box is the union of all widened leaf boxes.
        boundingBox = Root.BoundingBox.ToBoundingBox3D();
        return true;
    }

    /// <summary>
    /// Clear this BVH.
    /// </summary>
    public void Clear()
    {
        Root = null;
        _valuesToNodes.Clear();
    }

    /// <summary>
    /// Add <paramref name="value"/> to this BVH.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="boundingBox"/> is not initialized.</exception>
    public void Add(T value, in BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone());

        // The leaf is registered before insertion, so a duplicate value throws here and the tree
        // is left unchanged.
        var leafNode = CreateAndRememberLeafNode(value, ToUntypedBoundingBoxWithTolerance(boundingBox));
        if (Root is null)
        {
            Root = leafNode;
            return;
        }

        InsertNode(Root, leafNode);
    }

    /// <summary>
    /// Pairs nodeToInsert with the cheapest partner under root in a new inner node that takes the
    /// partner's place; root is a subtree when called from UpdateNode.
    /// </summary>
    private void InsertNode(BvhNode<T> root, BvhNode<T> nodeToInsert)
    {
        var otherNode = FindNodeToMergeWith(root, in nodeToInsert.BoundingBox);
        // Parent must be read before the new node is built, because the BvhNode constructor
        // overwrites otherNode.Parent.
        var oldParent = otherNode.Parent;
        var newParent = new BvhNode<T>(nodeToInsert, otherNode);

        // otherNode was the tree root, so the new pair becomes the root.
        if (oldParent is null) // Create new root
        {
            Root = newParent;
            return;
        }

        // ReplaceChild points newParent.Parent at oldParent; the walk up then widens ancestors
        // until a box stops changing.
        oldParent.ReplaceChild(otherNode, newParent);
        InvalidateBoundingBoxesToRoot(oldParent);
    }

    /// <summary>
    /// Remove the <paramref name="value"/> from this BVH.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is null.</exception>
    public bool Remove(T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        // The dictionary entry goes first; the tree is then restructured around the leaf.
        if (!_valuesToNodes.Remove(value, out var node))
        {
            return false;
        }

        RemoveNode(node);
        return true;
    }

    /// <summary>
    /// Detaches a leaf by dropping its parent and moving the sibling into the parent's slot. The
    /// leaf keeps its value and box, so UpdateNode can reinsert the same object.
    /// </summary>
    private void RemoveNode(BvhNode<T> node)
    {
        var parent = node.Parent;
        if (parent is null)
        {
            // The removed leaf was the only node.
            Root = null;
            return;
        }

        var sibling = parent.GetAnotherChild(node);
        var grandParent = parent.Parent;
        if (grandParent is null)
        {
            // The sibling becomes root, and the Root setter clears its Parent, which still points
            // to the discarded parent.
            Root = sibling;
            return;
        }

        grandParent.ReplaceChild(parent, sibling);
        // Ancestors from grandParent upward shrink to the new unions.
        InvalidateBoundingBoxesToRoot(grandParent);
    }

    /// <summary>
    /// Add or update the <paramref name="value"/> in this BVH.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="boundingBox"/> is not initialized.</exception>
    public void AddOrUpdate(T value, in BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone());

        // Unknown values are added; known ones keep their leaf and dictionary entry.
        if (!_valuesToNodes.TryGetValue(value, out var node))
        {
            Add(value, in boundingBox);
            return;
        }

        UpdateNode(node, in boundingBox);
    }

    /// <summary>
    /// Handles a changed box for an existing leaf. The leaf object is reused, so its dictionary
    /// entry stays valid through a move.
    /// </summary>
    private void UpdateNode(BvhNode<T> node, in BoundingBox3D boundingBox)
    {
        var bBoxWithTolerance = ToUntypedBoundingBoxWithTolerance(boundingBox);
        // False when the widened box equals the stored one, so repeating the same update does
        // nothing.
        if (!node.InvalidateBoundingBox(bBoxWithTolerance))
        {
            return;
        }

        var parent = node.Parent;
        // A root leaf has no ancestors to refresh.
        if (parent is null)
        {
            return;
        }

        // If no ancestor passes IsInside the root is used; when the node sits directly under the
        // root, that root is its parent, so the refresh path below is taken.
        var includingParent = FindFirstParentIncludingBoundingBox(node, bBoxWithTolerance) ?? Root;
        // Only the boxes change: unions are recomputed upward without restructuring.
        if (includingParent == parent)
        {
            InvalidateBoundingBoxesToRoot(parent);
            return;
        }

        // Otherwise the leaf is detached and reinserted by searching only the chosen ancestor's
        // subtree; that ancestor lies above the removed parent, so it is still in the tree.
        RemoveNode(node);
        InsertNode(includingParent!, node);
    }

    /// <summary>
    /// Traverse all values that could intersect with <paramref name="position"/> in this BVH.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="handler"/> is null.</exception>
    public void Traverse(in Position3D position, Action<T> handler)
    {
        Guard.ThrowIf.Argument.IsNull(handler);
        // The lambda captures nothing and the handler travels as the context, so both overloads
        // share the generic traversal.
        Traverse(in position, (value, a) => a(value), handler);
    }

    /// <summary>
    /// Traverse all values that could intersect with <paramref name="position"/> in this BVH.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="context"/> or <paramref name="handler"/> is null.</exception>
    public void Traverse<TContext>(in Position3D position, Action<T, TContext> handler, TContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(handler);

        // A point is queried as a zero-size box whose min equals its max.
        var boundingBox = new BoundingBox3D(position, position);
        Traverse(in boundingBox, handler, context);
    }

    /// <summary>
    /// Traverse all values that could intersect with <paramref name="boundingBox"/> in this BVH.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="handler"/> is null.</exception>
    public void Traverse(in BoundingBox3D boundingBox, Action<T> handler)
    {
        Guard.ThrowIf.Argument.IsNull(handler);
        Traverse(in boundingBox, (value, a) => a(value), handler);
    }

    /// <summary>
    /// Traverse all values that could intersect with <paramref name="boundingBox"/> in this BVH.
    /// </summary>
    public void Traverse<TContext>(in BoundingBox3D boundingBox, Action<T, TContext> handler, TContext context)
    {
        if (Root is null)
        {
            return;
        }

        // The query box is not widened; only the stored boxes carry the tolerance.
        var areaToCheck = new UntypedBoundingBox(boundingBox);
        // Subtrees whose union box misses the query are skipped whole; each intersecting leaf is
        // pushed once and reaches the handler once.
        using var _ = StackPool<BvhNode<T>>.Instance.GetHandler(out var stack);
        stack.Push(Root);
        while (stack.TryPop(out var node))
        {
            if (!node.BoundingBox.Intersects(areaToCheck))
            {
                continue;
            }

            if (node.IsLeaf)
            {
                handler(node.Value, context);
            }
            else
            {
                stack.Push(node.FirstChild);
                stack.Push(node.SecondChild);
            }
        }
    }

    /// <summary>
    /// Widens every side by the tolerance: with 0.5, an X range of 1 to 3 becomes 0.5 to 3.5.
    /// </summary>
    private UntypedBoundingBox ToUntypedBoundingBoxWithTolerance(in BoundingBox3D boundingBox)
    {
        var boundingBoxUntyped = new UntypedBoundingBox(boundingBox);
        var minWithTolerance = new UntypedPosition(
            boundingBoxUntyped.Min.X - _intersectionTolerance,
            boundingBoxUntyped.Min.Y - _intersectionTolerance,
            boundingBoxUntyped.Min.Z - _intersectionTolerance);
        var maxWithTolerance = new UntypedPosition(
            boundingBoxUntyped.Max.X + _intersectionTolerance,
            boundingBoxUntyped.Max.Y + _intersectionTolerance,
            boundingBoxUntyped.Max.Z + _intersectionTolerance);

        return new UntypedBoundingBox(minWithTolerance, maxWithTolerance);
    }

    /// <summary>
    /// Turns an empty node from the bulk build into a leaf; setting Value makes IsLeaf true.
    /// </summary>
    private void SetupAndRememberLeafNode(BvhNode<T> node, in BvhUntypedValue<T> value)
    {
        node.Value = value.Value;
        node.BoundingBox = value.BoundingBox;
        _valuesToNodes.Add(value.Value, node);
    }

    private BvhNode<T> CreateAndRememberLeafNode(T value, in UntypedBoundingBox boundingBox)
    {
        var node = new BvhNode<T>(value, boundingBox);
        _valuesToNodes.Add(value, node);
        return node;
    }

    /// <summary>
    /// Picks the axis along which box centers spread the most. X wins only if its spread is
    /// strictly larger than both others, otherwise Y if larger than Z, otherwise Z, so equal
    /// spreads give 2.
    /// </summary>
    private static int GetDivisionAxis(in NonEmptyBvhValuesListSegment<T> values)
    {
        var minValuesPosition = UntypedPosition.MaxPosition;
        var maxValuesPosition = UntypedPosition.MinPosition;

        for (var i = 0; i < values.Count; i++)
        {
            var center = values[i].Center;
            minValuesPosition = UntypedPosition.MinByAll(minValuesPosition, center);
            maxValuesPosition = UntypedPosition.MaxByAll(maxValuesPosition, center);
        }

        var diagonalX = maxValuesPosition.X - minValuesPosition.X;
        var diagonalY = maxValuesPosition.Y - minValuesPosition.Y;
        var diagonalZ = maxValuesPosition.Z - minValuesPosition.Z;

        if (diagonalX > diagonalY && diagonalX > diagonalZ)
        {
            return 0;
        }

        return diagonalY > diagonalZ ? 1 : 2;
    }

    /// <summary>
    /// Partitions the segment in place so that centers below the median come first, and returns how
    /// many there are. Example: centers 4, 1, 3, 2 give boundary 3; the scans swap 4 and 2, leaving
    /// 2, 1, 3, 4 and returning 2.
    /// </summary>
    private static int SplitCentersAlongGreatestAxis(in NonEmptyBvhValuesListSegment<T> values)
    {
        var axis = GetDivisionAxis(values);
        var boundary = GetDivisionBoundary(in values, axis);

        var lowIndex = 0;
        var highIndex = values.Count - 1;
        while (lowIndex <= highIndex)
        {
            while (lowIndex <= highIndex && values[lowIndex].CenterAt(axis) < boundary)
            {
                lowIndex++;
            }

            while (lowIndex <= highIndex && values[highIndex].CenterAt(axis) >= boundary)
            {
                highIndex--;
            }

            if (lowIndex <= highIndex)
            {
                values.Swap(lowIndex++, highIndex--);
            }
        }

        return lowIndex;
    }

    /// <summary>
    /// Returns the upper median of the centers on axis: index Count / 2 of the sorted centers, so 4
    /// centers give the third smallest.
    /// </summary>
    private static double GetDivisionBoundary(in NonEmptyBvhValuesListSegment<T> values, int axis)
    {
        var centers = ArrayPool<double>.Shared.Rent(values.Count);
        try
        {
            for (var i = 0; i < values.Count; i++)
            {
                centers[i] = values[i].CenterAt(axis);
            }

            // A rented array may be longer than Count, so only the first Count slots are sorted.
            Array.Sort(centers, 0, values.Count);

            return centers[values.Count / 2];
        }
        finally
        {
            ArrayPool<double>.Shared.Return(centers, clearArray: false);
        }
    }

    /// <summary>
    /// Walks up from the node's parent and returns the first ancestor whose box passes IsInside
    /// with the new box, or null if none does.
    /// </summary>
    private static BvhNode<T>? FindFirstParentIncludingBoundingBox(BvhNode<T> node, in UntypedBoundingBox newBoundingBox)
    {
        var parent = node.Parent;
        while (parent is not null && !parent.BoundingBox.IsInside(newBoundingBox))
        {
            parent = parent.Parent;
        }

        return parent;
    }

    /// <summary>
    /// Recomputes unions from changedNode toward the root and stops at the first node whose box did
    /// not change, because nothing above it can change either.
    /// </summary>
    private static void InvalidateBoundingBoxesToRoot(BvhNode<T> changedNode)
    {
        var shouldSearchNextNodeParent = true;

        for (var currentNode = changedNode; currentNode is not null && shouldSearchNextNodeParent; currentNode = currentNode.Parent)
        {
            shouldSearchNextNodeParent = currentNode.InvalidateBoundingBox();
        }
    }

    /// <summary>
    /// Branch-and-bound search for the cheapest merge partner. The cost at a node is the volume
    /// increase inherited from its ancestors plus the volume of the node's box united with the new
    /// box.
    /// </summary>
    private static BvhNode<T> FindNodeToMergeWith(BvhNode<T> root, in UntypedBoundingBox boundingBox)
    {
        // A tree with a single leaf can only pair with that leaf.
        if (root.IsLeaf)
        {
            return root;
        }

        using var _ = PriorityQueuePool<(BvhNode<T> Node, double BoundingBoxVolumeChange)>.Instance.GetHandler(out var queue);

        var bestMergeNode = root;

        var minBoundingBoxVolumeChange = double.MaxValue;
        // Used as a lower bound, since a merged box is taken to be at least as large as the new
        // box.
        var volumeOfBoxToAdd = boundingBox.Volume();

        queue.Enqueue((root, 0), ToPriority(0));
        while (queue.Count > 0)
        {
            var (node, parentBoundingBoxVolumeChange) = queue.Dequeue();

            // Stops once even the smallest possible cost under this node cannot beat the best cost
            // found so far.
            if (parentBoundingBoxVolumeChange + volumeOfBoxToAdd > minBoundingBoxVolumeChange)
            {
                break;
            }

            var newNodeBoundingBoxVolume = node.BoundingBox.Add(in boundingBox).Volume();
            // Example: root volume 10, new box volume 2, union volume 15 gives cost 0 + 15 = 15 as
            // the first best; the children inherit 15 - 10 = 5, and since 5 + 2 = 7 < 15 they are
            // queued.
            var newBoundingBoxVolumeChange = parentBoundingBoxVolumeChange + newNodeBoundingBoxVolume;
            if (newBoundingBoxVolumeChange < minBoundingBoxVolumeChange)
            {
                minBoundingBoxVolumeChange = newBoundingBoxVolumeChange;
                bestMergeNode = node;
            }

            // Search deeper only if children have better volume estimate than known best
            var volumeChange = newBoundingBoxVolumeChange - node.BoundingBox.Volume();
            if (!node.IsLeaf && volumeChange + volumeOfBoxToAdd < minBoundingBoxVolumeChange)
            {
                queue.Enqueue((node.FirstChild, volumeChange), ToPriority(volumeChange));
                queue.Enqueue((node.SecondChild, volumeChange), ToPriority(volumeChange));
            }
        }

        return bestMergeNode;
    }

    /// <summary>
    /// Maps a smaller volume increase to a larger priority value: 0 gives 100000 and 5 gives about
    /// 0.2; the small offset avoids dividing by zero.
    /// </summary>
    private static double ToPriority(double volume) => 1 / (volume + 0.00001);
}
