/*
 * Wraps a recursive ReaderWriterLockSlim and counts every entry into the write lock. Comparing two
 * SeqWriteNumber readings shows whether any writer entered in between.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Reader-writer lock of one repository; <see cref="SeqWriteNumber"/> counts the write locks taken so far.
	/// </summary>
	internal sealed class RepositoryReaderWriterLock: BaseDisposable, IRepositoryReaderWriterLock
	{
		private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim( LockRecursionPolicy.SupportsRecursion );
		private int _seqWriteNumber;

		public void EnterReadLock() => _lock.EnterReadLock();

		public void ExitReadLock() => _lock.ExitReadLock();

		public void EnterWriteLock()
		{
			_lock.EnterWriteLock();
			// Counted after the lock is held, and recursive entries count too. Interlocked and
			// Volatile.Read make the count readable from other threads.
			Interlocked.Increment( ref _seqWriteNumber );
		}

		public void ExitWriteLock() => _lock.ExitWriteLock();

		/// <summary>
		/// True while at least one thread is waiting to enter the write lock.
		/// </summary>
		public bool HasPendingWriters => _lock.WaitingWriteCount > 0;

		public int SeqWriteNumber => Volatile.Read( ref _seqWriteNumber );

		protected override void FreeManagedResources()
		{
			_lock.Dispose();
		}
	}
}
