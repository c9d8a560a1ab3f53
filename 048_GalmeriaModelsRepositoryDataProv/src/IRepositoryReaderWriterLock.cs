/*
 * A repository reader/writer lock with paired Enter/Exit calls. It also reports whether writers
 * are waiting and gives a write sequence number.
 */
using System;

namespace Galmeria.ModelsRepository.DataProvider
{
    public interface IRepositoryReaderWriterLock : IDisposable
    {
        void EnterReadLock();

        void ExitReadLock();

        void EnterWriteLock();

        void ExitWriteLock();

        bool HasPendingWriters { get; }

        int SeqWriteNumber { get; }
    }
}
