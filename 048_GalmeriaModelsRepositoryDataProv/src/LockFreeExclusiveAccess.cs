/*
 * Guards very short sections with one flag that a caller sets atomically and spins on until free;
 * the returned struct clears the flag on Dispose, so callers hold it in a using block.
 */
namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// A spinning exclusive lock for very short sections; it is not reentrant.
/// </summary>
internal sealed class LockFreeExclusiveAccess
{
    /// <summary>
    /// 0 while free, 1 while held.
    /// </summary>
    private int _taken;

    public LockFreeExclusiveAccessDisposable UsingLockFreeExclusiveAccess()
    {
        var spinWait = new SpinWait();
        while (Interlocked.CompareExchange(ref _taken, 1, 0) != 0)
        {
            spinWait.SpinOnce();
        }

        return new LockFreeExclusiveAccessDisposable(this);
    }

    public readonly struct LockFreeExclusiveAccessDisposable : IDisposable
    {
        private readonly LockFreeExclusiveAccess _access;

        internal LockFreeExclusiveAccessDisposable(LockFreeExclusiveAccess access)
        {
            _access = access;
        }

        public void Dispose() => Volatile.Write(ref _access._taken, 0);
    }
}
