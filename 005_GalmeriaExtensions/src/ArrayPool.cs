/*
 * Rents an array from an ArrayPool and ties its return to a disposable ref struct. GetHandler
 * hands the array out through the out parameter together with a PooledArrayHandler, and disposing
 * that handler gives the same array back to the same pool. Being a ref struct, the handler lives
 * only on the stack and fits a using scope.
 */
using System.Buffers;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.Extensions {
    public ref struct PooledArrayHandler<T> {
        internal PooledArrayHandler(ArrayPool<T> arrayPool, T[] array, bool clearArrayAfterUse) {
            Guard.ThrowIf.Argument.IsNull(array, nameof(array));
            Guard.ThrowIf.Argument.IsNull(arrayPool, nameof(arrayPool));
            _arrayPool = arrayPool;
            _array = array;
            _clearArrayAfterUse = clearArrayAfterUse;
        }

        public void Dispose() {
            // Second and later Dispose calls on the same handler value do nothing, so the array is
            // returned once through it.
            if (_disposed) {
                return;
            }
            // With clearArrayAfterUse the pool clears the contents before the array can be rented
            // again.
            _arrayPool.Return(_array, _clearArrayAfterUse);
            _disposed = true;
        }

        readonly ArrayPool<T> _arrayPool;
        readonly T[] _array;
        readonly bool _clearArrayAfterUse;
        bool _disposed = false;
    }

    public static class ArrayPoolExtensions {
        public static PooledArrayHandler<T> GetHandler<T>(
            this ArrayPool<T> arrayPool, int minimumLength, out T[] array, bool clearArrayAfterUse = false) {
            Guard.ThrowIf.Argument.IsNull(arrayPool, nameof(arrayPool));
            // Rent can return an array longer than minimumLength, so callers should keep track of
            // the length they asked for.
            array = arrayPool.Rent(minimumLength);
            return new PooledArrayHandler<T>(arrayPool, array, clearArrayAfterUse);
        }
    }
}
