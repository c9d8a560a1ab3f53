using Galmeria.Collaboration.VCS;
using Galmeria.DataStream;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

/// <summary>
/// Writes local change ids each followed by a position marker, so that the last ones can be rolled back.
/// </summary>
internal interface ILocalChangesSerializer
{
    void Rollback(ISeekableByMarkersDataStream dataStream, int rolledBackTransactionIdsCount);

    void SerializeLocalChanges(ISeekableByMarkersDataStream dataStream, IEnumerable<TransactionId> transactionIds);

    IReadOnlyList<TransactionId> DeserializeLocalChanges(ISeekableByMarkersDataStream dataStream);
}
