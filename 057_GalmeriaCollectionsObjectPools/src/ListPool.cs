/*
 * Pools List<T> instances per element type through one lazily created shared pool, emptying each
 * list when it comes back.
 */
namespace Galmeria.CollectionsObjectPools
{
    using System;
    using Microsoft.Extensions.ObjectPool;
    using Guard;
    using System.Collections.Generic;

    public static class ListPool<T>
    {
        private static readonly Lazy<ObjectPool<List<T>>> Lazy = new Lazy<ObjectPool<List<T>>>(() =>
        {
            DefaultObjectPoolProvider provider = new DefaultObjectPoolProvider();
            PooledObjectPolicy policy = new PooledObjectPolicy();

            // The provider wraps the policy in a pool whose Get calls Create only when no retained
            // list is available.
            return provider.Create(policy);
        });

        public static ObjectPool<List<T>> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<List<T>>
        {
            public List<T> Create() => [];

            public bool Return(List<T> set)
            {
                ThrowIf.Argument.IsNull(set, nameof(set));

                // Count drops to zero while capacity stays.
                set.Clear();
                return true;
            }
        }
    }
}
