/*
 * Lazily created shared pool of the priority queues used by the merge search. Queues are built
 * with argument 0 and cleared on return, so each rental begins empty.
 */
namespace Galmeria.Common.ValueObjects.Geometry.BVH;

internal static class PriorityQueuePool<TValue>
{
    private static readonly Lazy<ObjectPool<PriorityQueue<TValue>>> Lazy = new(() =>
        new DefaultObjectPoolProvider().Create(new PooledObjectPolicy()));

    public static ObjectPool<PriorityQueue<TValue>> Instance => Lazy.Value;

    private sealed class PooledObjectPolicy : IPooledObjectPolicy<PriorityQueue<TValue>>
    {
        public PriorityQueue<TValue> Create()
        {
            return new PriorityQueue<TValue>(0);
        }

        public bool Return(PriorityQueue<TValue> obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj);
            obj.Clear();
            return true;
        }
    }
}
