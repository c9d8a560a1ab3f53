using System;
using System.Collections.Generic;
using Guard;
using Microsoft.Extensions.ObjectPool;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

/// <summary>
/// Represents a pool that contains instances of <see cref="HashSet{T}"/> collections, enabling
/// reuse of hash set objects to reduce allocations.
/// </summary>
/// <remarks>This static class provides a thread-safe object pool for reusing <see cref="HashSet{T}"/>
/// instances. It is useful in scenarios where frequent creation and disposal of hash sets could lead to
/// performance degradation due to garbage collection overhead. The pool automatically clears sets when they are
/// returned, ensuring that each reused set is empty upon retrieval.</remarks>
internal static class HashSetPool<T>
{
    /// <summary>
    /// Lazy&lt;T&gt; uses its default thread-safe mode here, so exactly one pool is created per T
    /// even when threads race on the first access.
    /// </summary>
    private static readonly Lazy<ObjectPool<HashSet<T>>> Lazy = new(() =>
    {
        var provider = new DefaultObjectPoolProvider();
        var policy = new PooledObjectPolicy();
        return provider.Create(policy);
    });
    
    public static ObjectPool<HashSet<T>> Instance => Lazy.Value;

    /// <summary>
    /// Return always clears the set and reports true, so a rented set always starts empty. A null
    /// set makes Return throw rather than be pooled.
    /// </summary>
    private sealed class PooledObjectPolicy: IPooledObjectPolicy<HashSet<T>>
    {
        public HashSet<T> Create() => new();

        public bool Return(HashSet<T> obj)
        {
            ThrowIf.Argument.IsNull(obj);
            obj.Clear();
            return true;
        }
    }
}
