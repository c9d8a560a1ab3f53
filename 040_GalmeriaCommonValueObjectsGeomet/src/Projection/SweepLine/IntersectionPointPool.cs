using System.Collections.Concurrent;
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

/// <summary>
///     Пул для IntersectionPoint объектов
/// </summary>
internal sealed class IntersectionPointPool
{
    private readonly ConcurrentBag<IntersectionPoint> _pool = new();

    /// <summary>
    /// A reused item is reset to the given point. A newly created item is also set to the point.
    /// </summary>
    public IntersectionPoint Rent(Vector2 point)
    {
        if (_pool.TryTake(out var item))
        {
            item.Reset(point);
            return item;
        }

        var created = new IntersectionPoint();
        created.Reset(point);
        return created;
    }

    public void Return(IntersectionPoint item)
    {
        // The item is cleared before it goes back to the bag, so stored edge lists do not outlive
        // their use.
        item.Clear();
        _pool.Add(item);
    }
}
