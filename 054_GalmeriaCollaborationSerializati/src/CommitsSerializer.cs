/*
 * Writes a Commit field by field: id, parent id, branch id, message, the count and list of
 * transaction ids, and finally an optional second parent behind a bool flag. Deserialize reads the
 * same sequence back to construct the Commit. The two methods must stay in lockstep, since the
 * stream has no field tags.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.Collaboration.Serialization;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class CommitsSerializer: ICommitsSerializer
{
    /// <inheritdoc/>
    public void Serialize(
        IDataStream dataStream,
        Commit      commit)
    {
        ThrowIf.Argument.IsNull(dataStream);
        ThrowIf.Argument.IsNull(commit);
        dataStream.SerializeCommitId(commit.Id);
        dataStream.SerializeCommitId(commit.ParentId);
        dataStream.SerializeBranchId(commit.BranchId);
        dataStream.SerializeString(commit.Message);
        // The count prefix tells Deserialize how many transaction ids follow. For example, three
        // ids are written as the int 3 followed by three ids.
        dataStream.SerializeInt(commit.TransactionsIds.Count);
        foreach (var transactionId in commit.TransactionsIds)
            dataStream.SerializeTransactionId(transactionId);
        // A presence flag precedes the optional second parent: false alone when it is null, or
        // true followed by the id otherwise.
        if (commit.SecondParentId == null)
            dataStream.SerializeBool(false);
        else
        {
            dataStream.SerializeBool(true);
            dataStream.SerializeCommitId(commit.SecondParentId);
        }
    }

    /// <inheritdoc/>
    public Commit Deserialize(IDataStream dataStream)
    {
        ThrowIf.Argument.IsNull(dataStream);
        var commitId       = dataStream.DeserializeCommitId();
        var parentId       = dataStream.DeserializeCommitId();
        var branchId       = dataStream.DeserializeBranchId();
        var message        = dataStream.DeserializeString();
        var itemsCount     = dataStream.DeserializeInt();
        // A negative count can only come from damaged data. A count of zero yields an empty list
        // and reads no ids.
        if (itemsCount < 0)
            throw new ArgumentException($"Data is broken, number of transactions {itemsCount} is invalid");
        var transactionIds = new List<TransactionId>();
        for (int i = 0; i < itemsCount; i++)
            transactionIds.Add(dataStream.DeserializeTransactionId());
        CommitId? secondParentId = null;
        if (dataStream.DeserializeBool())
            secondParentId = dataStream.DeserializeCommitId();
        return new Commit(commitId, parentId, branchId, transactionIds, message!, secondParentId);
    }
}
