using System;
using System.Collections.Generic;

using Guard;

namespace Galmeria.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// Keeps the closest items up to a bound and evicts the furthest one when full. The tree passes
/// squared distances.
/// </summary>
internal sealed class NearestNeighbourList<TItem> : INearestNeighbourList<TItem>
{
    private readonly PriorityQueue<TItem> _queue;
    private readonly int _neighbourCount;

    /// <summary>
    /// Constructs a nearest neighbour list with at most <paramref name="neighbourCount"/> items.
    /// </summary>
    internal NearestNeighbourList(int neighbourCount)
    {
        ThrowIf.Argument.Negative(_neighbourCount);
        _neighbourCount = neighbourCount;

        _queue = new PriorityQueue<TItem>(_neighbourCount);
    }

    /// <summary>
    /// Constructs a nearest neighbour list with unlimited amount of items.
    /// </summary>
    internal NearestNeighbourList()
    {
        // Int32.MaxValue removes the bound in practice, so IsCapacityReached stays false and the
        // search never prunes by count.
        _neighbourCount = Int32.MaxValue;

        _queue = new PriorityQueue<TItem>(0);
    }

    /// <summary>
    /// Adds an item to this list if the list capacity is not reached
    /// or if the item is closer than the most distant currently stored item.
    /// </summary>
    /// <param name="item">The item to store.</param>
    /// <param name="distance">Distance from the comparison point.</param>
    /// <returns>False if the item was NOT added to the collection.</returns>
    public bool Add(TItem item, double distance)
    {
        if (_queue.Count < _neighbourCount) // List space empty
        {
            _queue.Enqueue(item, distance);
            return true;
        }

        // With a bound of zero, the first check always fails and the queue stays empty. This check
        // keeps GetHighestPriority from running on an empty queue.
        if (_neighbourCount != 0 &&          // Not handling special case
            distance < _queue.GetHighestPriority()) // new distance is smaller
        {
            _queue.Dequeue(); // Pop furtherest neighbour
            _queue.Enqueue(item, distance); // Add new one
            return true;
        }

        return false; // Not added
    }

    /// <summary>
    /// Once the list is full, the search uses this as its pruning limit.
    /// </summary>
    public double GetFurtherestDistance() => _queue.GetHighestPriority();

    /// <summary>
    /// Returns items added to this instance ordered by distance to the target.
    /// </summary>
    /// <returns>Items ordered by distance to the target.</returns>
    public IEnumerable<TItem> GetOrderedItems() => _queue.GetOrderedItems();

    /// <summary>
    /// Returns true if this instance contains specified item count.
    /// </summary>
    public bool IsCapacityReached => _queue.Count == _neighbourCount;
}
