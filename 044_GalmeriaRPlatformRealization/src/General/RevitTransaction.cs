/*
 * Wraps a Revit Transaction, forwarding Start, Commit, Rollback and Dispose to it, and can attach
 * a failure preprocessor built from platform failure definition ids.
 */
using Autodesk.Revit.DB;
using Guard;
using System.Collections.Generic;
using System.Linq;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitTransaction : ITransaction
    {
        private readonly Transaction _transaction;

        public RevitTransaction(Transaction transaction)
        {
            Guard.ThrowIf.Argument.IsNull(transaction, nameof(transaction));

            _transaction = transaction;
        }

        public void Dispose()
        {
            // Disposing the wrapper disposes the Revit transaction it holds.
            _transaction.Dispose();
        }

        public void Start()
        {
            _transaction.Start();
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.RollBack();
        }

        public void AddDeleteWarningFailurePreprocesor(IEnumerable<IFailureDefinitionId> definitionIds,
            bool forcedModalHandling)
        {
            Guard.ThrowIf.Argument.IsNull(definitionIds, nameof(definitionIds));

            // The options are read, given the preprocessor and written back, because the change
            // reaches the transaction only through SetFailureHandlingOptions.
            var failureHandlingOptions = _transaction.GetFailureHandlingOptions();
            failureHandlingOptions.SetFailuresPreprocessor(new DeleteWarningFailurePreprocessor(
                definitionIds.Select(id => ((RevitFailureDefinitionId)id).DefinitionId), forcedModalHandling));

            _transaction.SetFailureHandlingOptions(failureHandlingOptions);
        }
    }
}
