/*
 * Lazily created shared pool of List<T> objects. The policy creates empty lists, clears each list
 * on return and accepts every returned list, so a rented list starts empty.
 */
namespace Galmeria.Common.ValueObjects.Geometry.BVH;

internal static class ListPool<T>
{
    private static readonly Lazy<ObjectPool<List<T>>> Lazy = new(() =>
        new DefaultObjectPoolProvider().Create(new PooledObjectPolicy()));

    public static ObjectPool<List<T>> Instance => Lazy.Value;

    private sealed class PooledObjectPolicy : IPooledObjectPolicy<List<T>>
    {
        public List<T> Create()
        {
            return new List<T>();
        }

        public bool Return(List<T> obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj);
            obj.Clear();
            return true;
        }
    }
}
