/*
 * Runs caller delegates under one shared reader-writer lock. Any number of PerformWithReadAccess
 * calls may overlap, while PerformWithWriteAccess waits for them and then runs alone. Each lock is
 * released in a finally block, so an exception thrown by the delegate still frees it.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Scaffolding;
using System;
using System.Threading;

namespace Galmeria.GraphicSymbol
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal class ConcurrentAccessor : BaseDisposable, IConcurrentAccessor
    {
        private readonly ReaderWriterLockSlim _rwLock = new ReaderWriterLockSlim();

        public T PerformWithReadAccess<T>(Func<T> func)
        {
            Guard.ThrowIf.Argument.IsNull(func, nameof(func));

            // ReaderWriterLockSlim is created here without recursion support, so calling either
            // method again from inside a delegate throws LockRecursionException.
            _rwLock.EnterReadLock();
            try
            {
                return func();
            }
            finally
            {
                _rwLock.ExitReadLock();
            }
        }

        public void PerformWithWriteAccess(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            _rwLock.EnterWriteLock();
            try
            {
                action();
            }
            finally
            {
                _rwLock.ExitWriteLock();
            }
        }

        protected override void FreeManagedResources()
        {
            _rwLock.Dispose();
        }
    }
}
