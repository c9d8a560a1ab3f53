/*
 * Turns entering a ReaderWriterLockSlim read or write lock into a disposable struct, so a using
 * block exits the same kind of lock it entered, even when its body throws.
 */
namespace Galmeria.Utils;

/// <summary>
/// using-scopes for <see cref="ReaderWriterLockSlim"/> read and write locks.
/// </summary>
internal static class ReaderWriterLockSlimExtensions
{
    public static ReadLockDisposable UsingReadLock(this ReaderWriterLockSlim rwLock)
    {
        Guard.ThrowIf.Argument.IsNull(rwLock);

        // The lock is entered before the struct is made, so each returned value stands for a lock
        // that is already held and must be disposed once.
        rwLock.EnterReadLock();
        return new ReadLockDisposable(rwLock);
    }

    public static WriteLockDisposable UsingWriteLock(this ReaderWriterLockSlim rwLock)
    {
        Guard.ThrowIf.Argument.IsNull(rwLock);

        rwLock.EnterWriteLock();
        return new WriteLockDisposable(rwLock);
    }

    public readonly struct ReadLockDisposable : IDisposable
    {
        private readonly ReaderWriterLockSlim _rwLock;

        internal ReadLockDisposable(ReaderWriterLockSlim rwLock) => _rwLock = rwLock;

        public void Dispose() => _rwLock.ExitReadLock();
    }

    public readonly struct WriteLockDisposable : IDisposable
    {
        private readonly ReaderWriterLockSlim _rwLock;

        internal WriteLockDisposable(ReaderWriterLockSlim rwLock) => _rwLock = rwLock;

        public void Dispose() => _rwLock.ExitWriteLock();
    }
}
