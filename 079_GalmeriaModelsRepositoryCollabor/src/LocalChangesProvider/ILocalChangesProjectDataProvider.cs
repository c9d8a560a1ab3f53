using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

/// <summary>
/// The file of local changes; <see cref="Version"/> grows with every change of the stored list.
/// </summary>
internal interface ILocalChangesProjectDataProvider : IProjectDataProvider
{
    int Version { get; }

    ReadOnlyList<TransactionId> LocalChanges { get; }

    void AddChanges(IReadOnlyCollection<TransactionId> transactionIds);

    void Rollback(int rolledBackTransactionIdsCount);
}
