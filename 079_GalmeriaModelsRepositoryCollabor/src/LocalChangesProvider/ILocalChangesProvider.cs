using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

/// <summary>
/// The ids of the transactions made locally and not committed yet, in the order they were made.
/// </summary>
internal interface ILocalChangesProvider
{
    ReadOnlyList<TransactionId> LocalChanges { get; }
}

/// <summary>
/// Local changes that can be replaced and cleared.
/// </summary>
internal interface IEditableLocalChangesProvider : ILocalChangesProvider
{
    /// <summary>
    /// Keeps the first <paramref name="lowestBound"/> local changes, appends <paramref name="transactionIds"/>;
    /// true when the list changed.
    /// </summary>
    bool TryUpdateChanges(int lowestBound, IReadOnlyCollection<TransactionId> transactionIds);

    /// <summary>
    /// Removes every local change; true when there were some.
    /// </summary>
    bool TryClearChanges();
}
