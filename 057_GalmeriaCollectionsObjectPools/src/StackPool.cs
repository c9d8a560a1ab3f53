/*
 * Shares one lazily created pool of Stack<T> per element type, whose policy empties each stack
 * before it can be reused.
 */
namespace Galmeria.CollectionsObjectPools
{
    using System;
    using Microsoft.Extensions.ObjectPool;
    using Guard;
    using System.Collections.Generic;

    public static class StackPool<T>
    {
        private static readonly Lazy<ObjectPool<Stack<T>>> Lazy = new Lazy<ObjectPool<Stack<T>>>(() =>
        {
            DefaultObjectPoolProvider provider = new DefaultObjectPoolProvider();
            PooledObjectPolicy policy = new PooledObjectPolicy();

            return provider.Create(policy);
        });

        /// <summary>
        /// Every access returns the same pool: take a stack with Get and hand it back with Return
        /// when done.
        /// </summary>
        public static ObjectPool<Stack<T>> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<Stack<T>>
        {
            public Stack<T> Create() => new Stack<T>();

            public bool Return(Stack<T> set)
            {
                ThrowIf.Argument.IsNull(set, nameof(set));

                // Emptied stacks keep their capacity.
                set.Clear();
                return true;
            }
        }
    }
}
