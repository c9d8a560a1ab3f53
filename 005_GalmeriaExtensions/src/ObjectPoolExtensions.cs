/*
 * Renting that is tied to a scope, over an ObjectPool: GetHandler takes an object from the pool
 * and returns it through the out parameter. The returned ref struct gives the object back to the
 * same pool on Dispose, so a using statement ends the rental.
 */
using Guard;
using Microsoft.Extensions.ObjectPool;

namespace Galmeria.Extensions;

public ref struct PooledObjectHandler<T> where T : class
{
	private readonly ObjectPool<T> _objectPool;
	private readonly T _object;
	private bool    _disposed;

	internal PooledObjectHandler(ObjectPool<T> objectPool, T @object)
	{
		ThrowIf.Argument.IsNull(@object, nameof(@object));
		ThrowIf.Argument.IsNull(objectPool, nameof(objectPool));
		
		_objectPool   = objectPool;
		_object       = @object;
		_disposed     = false;
	}

	public void Dispose()
	{
		// A repeated Dispose on the same handler value returns nothing a second time.
		if (_disposed) return;
		_objectPool.Return(_object);
		_disposed             = true;
	}
}

public static class ObjectPoolExtensions
{
	public static PooledObjectHandler<T> GetHandler<T>(this ObjectPool<T> objectPool, out T @object) where T : class
	{
		ThrowIf.Argument.IsNull(objectPool, nameof(objectPool));
		
		@object = objectPool.Get();
		return new PooledObjectHandler<T>(objectPool, @object);
	}
}
