/*
 * Stores local transaction IDs in a seekable data stream as records of an ID followed by a
 * position marker. Serializing writes records from the current position, each marker holding the
 * position where its own record began; rolling back calls SeekByPreviousPositionMarker once per
 * record to step back; deserializing reads records from the current position until the stream's
 * length, discarding the markers.
 */
using System.Collections.Generic;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using JetBrains.Annotations;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

using DataStream;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class LocalChangesSerializer : ILocalChangesSerializer
{
    public void Rollback([NotNull] ISeekableByMarkersDataStream dataStream, int rolledBackTransactionIdsCount)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

        // A count of zero or less leaves the stream position unchanged.
        for (var i = 0; i < rolledBackTransactionIdsCount; ++i)
            dataStream.SeekByPreviousPositionMarker();
    }

    public void SerializeLocalChanges([NotNull] ISeekableByMarkersDataStream dataStream,
        [NotNull] IEnumerable<TransactionId> transactionIds)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
        Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));

        var idx = dataStream.Position;
        foreach (var transactionId in transactionIds)
        {
            dataStream.SerializeTransactionId(transactionId);
            dataStream.SerializePositionMarker(idx);
            // Starting at position 0 with IDs A and B, A's marker stores 0 and B's marker stores
            // the position just after A's marker.
            idx = dataStream.Position;
        }
    }

    [NotNull]
    public IReadOnlyList<TransactionId> DeserializeLocalChanges([NotNull] ISeekableByMarkersDataStream dataStream)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

        var ret = new List<TransactionId>();
        while (dataStream.Position != dataStream.Length)
        {
            var commitId = dataStream.DeserializeTransactionId();
            ret.Add(commitId);
            _ = dataStream.DeserializePositionMarker();
        }

        return ret;
    }
}
