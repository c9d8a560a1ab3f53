/*
 * Tests collaboration version-control types without starting the container. One test applies a
 * transaction to a models repository and then unapplies it. The other writes commit ids through a
 * data stream and reads them back. The repository is built by hand from a RepositoryState whose
 * model state factory takes UnusedDataSchema and the type-definition schema shared by
 * DataStreamTests. The stream comes from DataStreamTests.CreateFactory over a memory stream.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.Platform.Tests.DataStream;

[Collection("Platform start")]
public sealed class CollaborationVcsTests
{
    // The data schema (039) is not in the build; these operations create no objects, so it is never asked.
    private sealed class UnusedDataSchema : IConcurrentRepositoryDataSchema
    {
        /// <summary>
        /// Every member throws, so any call that needed the schema would fail the test.
        /// </summary>
        public IDataDescriptor GetData(DataTypeId typeId) => throw new NotSupportedException();
        public IDataDescriptor GetData(Type ifaceType) => throw new NotSupportedException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => throw new NotSupportedException();
        public IEnumerable<IDataDescriptor> DataDescriptors => throw new NotSupportedException();
    }

    [Fact]
    public void TransactionAppliedToTheModelsRepositoryIsUnappliedInReverseOrder()
    {
        var models = new Collaboration.Core.State.ModelsRepository(
            new RepositoryState(new ModelStateFactory(new UnusedDataSchema(), new FieldFactory(DataStreamTests.Schema.Value))),
            new OperationRevertRegistry());
        // A root object id made from a fresh model id and a fresh object id. The second operation
        // sets it as the model's root.
        var root = new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
        var transaction = new Transaction(
            new Operation[] { new NewModelOperation(root.ModelId), new SetRootObjectInModelOperation(root) },
            new TransactionId(), TransactionDescription.Default);

        // Apply gives two entries for the two operations and leaves exactly this root registered
        // in the repository state.
        Assert.Equal(2, transaction.Apply(models).Count);
        Assert.Equal(root, Assert.Single(models.RepositoryState.GetModelRootsIds()));

        // The root is reverted before the model is removed; the registry refuses any other order.
        Assert.Equal(2, transaction.Unapply().Count);
        // After unapplying, no model root is left.
        Assert.Empty(models.RepositoryState.GetModelRootsIds());
        // Unapplying the same transaction a second time throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => transaction.Unapply());
    }

    [Fact]
    public void CommitIdsAreReadBackFromADataStreamAndTheCommitDescribesItself()
    {
        // A commit with a fresh id, the empty id as its parent, a fresh branch id, one transaction
        // id and the message "first".
        var commit = new Commit(new CommitId(), CommitId.EmptyId, new BranchId(), new[] { new TransactionId() }, "first");

        using var stream = DataStreamTests.CreateFactory().CreateDataStream(new MemoryStream());
        stream.SerializeCommitId(commit.Id);
        stream.SerializeCommitId(commit.ParentId);
        stream.SerializeBranchId(commit.BranchId);
        stream.SerializeTransactionId(commit.TransactionsIds.Single());
        // Rewinds so the reads below start at the first id written. The ids must come back in the
        // order they were written.
        stream.Seek(0, SeekOrigin.Begin);

        Assert.Equal(commit.Id, stream.DeserializeCommitId());
        Assert.Equal(CommitId.EmptyId, stream.DeserializeCommitId());
        Assert.Equal(commit.BranchId, stream.DeserializeBranchId());
        Assert.Equal(commit.TransactionsIds.Single(), stream.DeserializeTransactionId());
        // ToString is checked word for word. The text holds the commit id, the transaction count
        // 1, the quoted message and the parent id.
        Assert.Equal($"Коммит #{commit.Id}, число транзакций: 1\nСообщение: \"first\", родительский коммит #{CommitId.EmptyId}.", commit.ToString());
    }
}
