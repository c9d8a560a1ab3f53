/*
 * Keeps only the closest item offered through Add, replacing it on a strictly smaller distance.
 * KdTree uses it for single-result searches and reads the winner through GetNearestNeighbour.
 */
using System;
using System.Collections.Generic;

using Guard;

namespace Galmeria.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// More efficient version to find single nearest neighbour.
/// </summary>
internal sealed class SingleNearestNeighbour<TItem> : INearestNeighbourList<TItem> where TItem : class
{
    /// <summary>
    /// Starts at Double.MaxValue so that the first Add with any finite distance is accepted.
    /// </summary>
    private double _distance = Double.MaxValue;
    private TItem? _item;

    public bool IsCapacityReached => _item is not null;

    public double GetFurtherestDistance() => _distance;

    public bool Add(TItem item, double distance)
    {
        // Ties keep the earlier item, because an equal distance is rejected.
        if (distance >= _distance)
        {
            return false;
        }

        _item = item;
        _distance = distance;
        return true;
    }

    public IEnumerable<TItem> GetOrderedItems()
    {
        if (_item is null)
        {
            yield break;
        }

        yield return _item;
    }

    internal TItem GetNearestNeighbour()
    {
        ThrowIf.Field.IsNull(_item);
        return _item;
    }
}
