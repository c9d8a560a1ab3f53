using System;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// Version control of the repository: a read connection and write transactions.
    /// </summary>
    public interface IConcurrentVCSRepository
    {
        IVCSReadConnection VCSReadConnection();

        bool TryExecuteVCSWriteTransaction(Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo);
    }
}
