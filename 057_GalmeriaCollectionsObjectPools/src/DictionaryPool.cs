/*
 * Supplies one shared, lazily built pool of dictionaries for each TKey/TValue pair, whose policy
 * empties each dictionary as it is returned so that Get hands out empty instances.
 */
namespace Galmeria.CollectionsObjectPools
{
    using System;
    using Microsoft.Extensions.ObjectPool;
    using Guard;
    using System.Collections.Generic;

    public static class DictionaryPool<TKey, TValue>
    {
        /// <summary>
        /// Lazy's default mode runs this factory once, even when several threads read Instance for
        /// the first time together.
        /// </summary>
        private static readonly Lazy<ObjectPool<Dictionary<TKey, TValue>>> Lazy =
            new Lazy<ObjectPool<Dictionary<TKey, TValue>>>(() =>
            {
                DefaultObjectPoolProvider provider = new DefaultObjectPoolProvider();
                PooledObjectPolicy policy = new PooledObjectPolicy();

                return provider.Create<Dictionary<TKey, TValue>>(policy);
            });

        public static ObjectPool<Dictionary<TKey, TValue>> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<Dictionary<TKey, TValue>>
        {
            public Dictionary<TKey, TValue> Create() => new Dictionary<TKey, TValue>();

            public bool Return(Dictionary<TKey, TValue> dictionary)
            {
                ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));

                // Clear removes all entries but keeps the dictionary's allocated capacity, which
                // is what reuse saves.
                dictionary.Clear();
                return true;
            }
        }
    }
}
