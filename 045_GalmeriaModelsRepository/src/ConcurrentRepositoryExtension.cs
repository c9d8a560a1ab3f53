using System;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// The extension for <see cref="IConcurrentRepository" />.
    /// </summary>
    public static class ConcurrentRepositoryExtension
    {
        /// <summary>
        /// Executes repository transaction under concurrent repository.
        /// </summary>
        /// <param name="concurrentRepository">Repository.</param>
        /// <param name="transaction">Transaction to execute.</param>
        /// <param name="description">The description of transaction. It is used for additional search among settings.</param>
        /// <returns>
        /// <see langword="false" /> if the transaction can't be executed, for example the repository is readonly by users.
        /// </returns>
        public static bool TryExecuteTransaction(
            this IConcurrentRepository concurrentRepository,
            Action<RepositoryWriteAccess> transaction,
            TransactionDescription description)
        {
            // The transaction delegate is checked before the repository, so with both null the
            // error names the transaction.
            Guard.ThrowIf.Argument.IsNull(transaction, nameof(transaction));
            Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));

            // Always runs in regular mode; callers needing another TransactionMode must call the
            // repository overload with their own TransactionInfo.
            return concurrentRepository.TryExecuteTransaction(
                transaction,
                new TransactionInfo(description, TransactionMode.Default));
        }

        /// <summary>
        /// Executes repository transaction under concurrent repository.
        /// </summary>
        /// <param name="concurrentRepository">Repository.</param>
        /// <param name="transaction">Transaction to execute.</param>
        /// <param name="description">The description of transaction. It is used for additional search among settings.</param>
        /// <returns>
        /// <see langword="false" /> if the transaction can't be executed, for example the repository is readonly by users.
        /// </returns>
        public static bool TryExecuteVCSWriteTransaction(
            this IConcurrentRepository concurrentRepository,
            Action<VCSWriteConnection> transaction,
            TransactionDescription description)
        {
            // Same argument checks as the regular write, in the same order.
            Guard.ThrowIf.Argument.IsNull(transaction, nameof(transaction));
            Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));

            // The description is wrapped with the regular mode, as in TryExecuteTransaction; only
            // the connection type handed to the delegate differs.
            return concurrentRepository.TryExecuteVCSWriteTransaction(
                transaction,
                new TransactionInfo(description, TransactionMode.Default));
        }
    }
}
