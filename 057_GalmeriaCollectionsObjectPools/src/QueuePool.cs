/*
 * Keeps one shared pool of Queue<T> per element type, built on first access to Instance and
 * resetting each queue on return.
 */
namespace Galmeria.CollectionsObjectPools
{
    using System;
    using Microsoft.Extensions.ObjectPool;
    using Guard;
    using System.Collections.Generic;

    public static class QueuePool<T>
    {
        /// <summary>
        /// The factory runs at most once per T, so all callers share the same pool.
        /// </summary>
        private static readonly Lazy<ObjectPool<Queue<T>>> Lazy = new Lazy<ObjectPool<Queue<T>>>(() =>
        {
            DefaultObjectPoolProvider provider = new DefaultObjectPoolProvider();
            PooledObjectPolicy policy = new PooledObjectPolicy();

            return provider.Create(policy);
        });

        public static ObjectPool<Queue<T>> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<Queue<T>>
        {
            public Queue<T> Create() => new Queue<T>();

            public bool Return(Queue<T> queue)
            {
                ThrowIf.Argument.IsNull(queue, nameof(queue));

                // Without Clear, a queue obtained later could still hold items enqueued by its
                // previous user.
                queue.Clear();
                return true;
            }
        }
    }
}
