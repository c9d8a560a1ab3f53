/*
 * Runs a caller-supplied write action on a connection: it refuses if the data provider reports
 * corruption, records the current sequential write number as the transaction number, then calls
 * Cleanup on success or Rollback on any exception before rethrowing it.
 */
using System;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation
{
    /// <summary>
    /// Реализация транзакций.
    /// </summary>
    internal static class RepositoryTransactionsExecutor
    {
        /// <summary>
        /// False comes back only for a corrupted repository; failures inside the transaction
        /// surface as exceptions instead.
        /// </summary>
        internal static bool TryExecuteTransaction<TWriteConnection>(
            TWriteConnection writeConnection,
            Action<TWriteConnection> transaction,
            IRepositoryDataProvider dataProvider,
            ILogger logger,
            out int transactionNumber)
            where TWriteConnection : IRepositoryRollbackAccess, IRepositoryCleanupAccess
        {
            Guard.ThrowIf.Argument.IsNull(writeConnection);
            Guard.ThrowIf.Argument.IsNull(logger);
            Guard.ThrowIf.Argument.IsNull(dataProvider);
            Guard.ThrowIf.Argument.IsNull(transaction);

            if (dataProvider.IsRepositoryCorrupted())
            {
                transactionNumber = 0;
                return false;
            }

            // Read before the action runs, so this is the write number at start.
            transactionNumber = dataProvider.RwLock.SeqWriteNumber;

            logger.Information($"Executing transaction with id {dataProvider.RwLock.SeqWriteNumber}");

            try
            {
                transaction(writeConnection);
                // Cleanup sits inside the try, so if it throws, Rollback runs too.
                writeConnection.Cleanup();
            }
            catch
            {
                writeConnection.Rollback();
                // A bare throw keeps the original stack trace.
                throw;
            }

            return true;
        }
    }
}
