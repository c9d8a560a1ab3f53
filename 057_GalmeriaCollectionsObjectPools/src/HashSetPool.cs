/*
 * Gives each closed HashSet<T> type its own shared pool, created on first use of Instance.
 */
namespace Galmeria.CollectionsObjectPools
{
    using System;
    using Microsoft.Extensions.ObjectPool;
    using Guard;
    using System.Collections.Generic;

    public static class HashSetPool<T>
    {
        private static readonly Lazy<ObjectPool<HashSet<T>>> Lazy = new Lazy<ObjectPool<HashSet<T>>>(() =>
        {
            DefaultObjectPoolProvider provider = new DefaultObjectPoolProvider();
            PooledObjectPolicy policy = new PooledObjectPolicy();

            return provider.Create(policy);
        });

        public static ObjectPool<HashSet<T>> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<HashSet<T>>
        {
            public HashSet<T> Create() => [];

            /// <summary>
            /// Returning true lets the pool keep the set, though the pool may still drop it when it
            /// already holds its retained maximum.
            /// </summary>
            public bool Return(HashSet<T> set)
            {
                ThrowIf.Argument.IsNull(set, nameof(set));

                // Clearing here means callers never see elements left by a previous user.
                set.Clear();
                return true;
            }
        }
    }
}
