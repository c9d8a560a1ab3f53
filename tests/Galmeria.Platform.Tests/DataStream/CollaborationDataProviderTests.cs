/*
 * Exercises the collaboration-backed repository data provider against real data streams in a
 * per-instance temporary folder. Open wires the whole chain: six project data providers, each
 * opened or blanked, then the providers built on them, the working-copy controller and the
 * RepositoryDataProvider. Every disposable it creates is recorded in _opened, so Close can release
 * them before a test reopens the same folder with openExisting true. OpenAttached builds only a
 * remote-server controller over a configuration with collaboration settings, talking to a scripted
 * client. Dispose runs Close and then deletes the folder.
 */
using System.Reflection;
using Galmeria.Collaboration.Core.Merging;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.Serialization.OperationSerializers;
using Galmeria.Collaboration.VCS;
using Galmeria.CollaborationClient;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.CollaborationDataProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Commits;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Merging;
using Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Platform.Tests.Container;

namespace Galmeria.Platform.Tests.DataStream;

/// <summary>
/// Tests in the same xUnit collection do not run in parallel with one another.
/// </summary>
[Collection("Platform start")]
public sealed class CollaborationDataProviderTests : IDisposable
{
    /// <summary>
    /// The only data type id PipeSchema resolves; the tests create their objects with it.
    /// </summary>
    private static readonly DataTypeId Pipe = new("Pipe");
    /// <summary>
    /// The single value field of Pipe, read and written as a double.
    /// </summary>
    private static readonly DataValueFieldId Height = new("Height");

    // The data schema (039) is not in the build: one data type with one value field stands in for it.
    private sealed class PipeSchema : IConcurrentRepositoryDataSchema, IDataDescriptor, IDataValueFieldDescriptor
    {
        /// <summary>
        /// Any id other than Pipe throws KeyNotFoundException.
        /// </summary>
        public IDataDescriptor GetData(DataTypeId typeId) => typeId.Equals(Pipe) ? this : throw new KeyNotFoundException();
        /// <summary>
        /// Members that throw NotSupportedException fail the calling test if reached.
        /// </summary>
        public IDataDescriptor GetData(Type ifaceType) => throw new NotSupportedException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => throw new NotSupportedException();
        /// <summary>
        /// The schema object is its own and only data descriptor.
        /// </summary>
        public IEnumerable<IDataDescriptor> DataDescriptors => new[] { this };
        public DataTypeId DataTypeId => Pipe;
        public Type WriteIfaceType => throw new NotSupportedException();
        public Type ReadIfaceType => throw new NotSupportedException();
        public Type GetInterface(DataIfaceType ifaceType) => throw new NotSupportedException();
        public Type ImplType => throw new NotSupportedException();
        /// <summary>
        /// It is also its own and only value field, so Pipe has exactly one value field, Height.
        /// </summary>
        public IReadOnlyList<IDataValueFieldDescriptor> ValueFields => new[] { this };
        public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields => [];
        public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields => [];
        public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields => [];
        public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields => [];
        /// <summary>
        /// Matches the double values the tests write and the GetValue&lt;double&gt; calls that read
        /// them back.
        /// </summary>
        public Type FieldType => typeof(double);
        public Type FieldCloner => throw new NotSupportedException();
        public DataValueFieldId FieldId => Height;
    }

    // No collaboration server is reachable here; a project that is not attached never calls it.
    internal sealed class NoServerClient : ICollaborationVCSClient
    {
        /// <summary>
        /// Every method below throws, so any path that reaches the server fails with
        /// NotSupportedException.
        /// </summary>
        public string BaseUrl { get; set; } = string.Empty;
        public Task<IReadOnlyList<Branch>> GetBranchesAsync(string project, CancellationToken ct) => throw new NotSupportedException();
        public Task<IReadOnlyList<Commit>> GetCommitsAsync(string project, CancellationToken ct) => throw new NotSupportedException();
        public Task<IReadOnlyList<Transaction>> GetTransactionsAsync(string project, IEnumerable<TransactionId> ids, CancellationToken ct) => throw new NotSupportedException();
        public Task<IReadOnlyList<long>> GetTransactionSizesAsync(string project, IEnumerable<TransactionId> ids, CancellationToken ct) => throw new NotSupportedException();
        public Task PostBranchesAsync(string project, IEnumerable<Branch> branches, CancellationToken ct) => throw new NotSupportedException();
        public Task PostCommitsAsync(string project, IEnumerable<Commit> commits, CancellationToken ct) => throw new NotSupportedException();
        public Task PostTransactionsAsync(string project, IEnumerable<Transaction> transactions, CancellationToken ct) => throw new NotSupportedException();
    }

    // A server that holds the given branches and no commits.
    private sealed class BranchesOnlyServerClient(params Branch[] branches) : ICollaborationVCSClient
    {
        public string BaseUrl { get; set; } = string.Empty;
        /// <summary>
        /// Returns the constructor's branches on every call, so repeated pulls see the same
        /// branches.
        /// </summary>
        public Task<IReadOnlyList<Branch>> GetBranchesAsync(string project, CancellationToken ct) => Task.FromResult<IReadOnlyList<Branch>>(branches);
        /// <summary>
        /// No commits, so each pulled branch has no commit on the server side.
        /// </summary>
        public Task<IReadOnlyList<Commit>> GetCommitsAsync(string project, CancellationToken ct) => Task.FromResult<IReadOnlyList<Commit>>([]);
        /// <summary>
        /// Transaction and post calls throw, so a pull that needs them fails the test.
        /// </summary>
        public Task<IReadOnlyList<Transaction>> GetTransactionsAsync(string project, IEnumerable<TransactionId> ids, CancellationToken ct) => throw new NotSupportedException();
        public Task<IReadOnlyList<long>> GetTransactionSizesAsync(string project, IEnumerable<TransactionId> ids, CancellationToken ct) => throw new NotSupportedException();
        public Task PostBranchesAsync(string project, IEnumerable<Branch> branches, CancellationToken ct) => throw new NotSupportedException();
        public Task PostCommitsAsync(string project, IEnumerable<Commit> commits, CancellationToken ct) => throw new NotSupportedException();
        public Task PostTransactionsAsync(string project, IEnumerable<Transaction> transactions, CancellationToken ct) => throw new NotSupportedException();
    }

    // 045 (ConcurrentGuidCreator) is not referenced by this project.
    private sealed class GuidCreator : IConcurrentGuidCreator
    {
        /// <summary>
        /// A fresh random Guid on each call.
        /// </summary>
        public Guid NewGuid() => Guid.NewGuid();
    }

    /// <summary>
    /// Each test gets its own instance and so its own folder; the "N" format gives 32 hex digits
    /// with no hyphens.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "galmeria-collab-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Everything Open and OpenAttached create; Close disposes it in list order.
    /// </summary>
    private readonly List<IDisposable> _opened = new();

    // Wires the data provider as 051's RepositoryScope does; the project data providers are filled as
    // ProjectDataProviderResolveReactor does on resolve.
    private IRepositoryDataProvider Open(bool openExisting)
    {
        var schema = DataStreamTests.Schema.Value;
        var streams = DataStreamTests.CreateFactory();
        // The folder and file name are the same on every call, so Open(true) finds what an earlier
        // Open(false) wrote.
        var configuration = new ProjectConfiguration(openExisting, _folder, "project.gal");
        // Every type in the OperationsSerializer assembly marked with
        // AtomicOperationSerializerAttribute is instantiated, through its parameterless
        // constructor if it has one and otherwise through a constructor taking the schema. The
        // query is deferred, so the instances are made only when the sequence is enumerated.
        var atomicSerializers = typeof(OperationsSerializer).Assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<AtomicOperationSerializerAttribute>() is not null)
            .Select(t => (IAtomicOperationSerializer)(t.GetConstructor(Type.EmptyTypes) is not null
                ? Activator.CreateInstance(t)! : Activator.CreateInstance(t, schema)!));

        var workingCopyData = new WorkingCopyProjectDataProvider(configuration, streams);
        var localChangesData = new LocalChangesProjectDataProvider(configuration, streams, new LocalChangesSerializer());
        var transactionsData = new TransactionsProjectDataProvider(configuration, streams, new TransactionsSerializer(new OperationsSerializer(atomicSerializers)));
        var commitsData = new CommitsProjectDataProvider(configuration, streams, new CommitsSerializer());
        var branchesData = new BranchesProjectDataProvider(configuration, streams, new BranchesSerializer());
        var serverData = new RemoteServerProjectDataProvider(configuration, streams);
        foreach (var data in new IProjectDataProvider[] { workingCopyData, localChangesData, transactionsData, commitsData, branchesData, serverData })
        {
            // A reopened project reads its stored data; a new one starts blank.
            if (openExisting) data.OpenExistingData(); else data.InitializeBlankData();
            // The cast throws InvalidCastException for a provider that is not IDisposable.
            _opened.Add((IDisposable)data);
        }

        var fieldFactory = new FieldFactory(schema);
        // Model states are built from PipeSchema, so Pipe is the only type they know.
        var models = new Collaboration.Core.State.ModelsRepository(
            new RepositoryState(new ModelStateFactory(new PipeSchema(), fieldFactory)), new OperationRevertRegistry());
        var transactions = new TransactionsProvider(transactionsData);
        var commits = new CommitsProvider(commitsData);
        var branches = new BranchesProvider(branchesData);
        var localChanges = new LocalChangesProvider(localChangesData);
        // One publisher instance is shared by the working copy and passed twice to the
        // RepositoryDataProvider.
        var publisher = new RepositoryEventPublisher();
        // Besides the VCS and remote-server controllers, the working copy receives the same
        // provider instances the RepositoryDataProvider gets below.
        var workingCopy = new WorkingCopyController(workingCopyData,
            new VCSController(commits, new TransactionsMerger(transactions, new OperationsMerger(), new TestLogger())),
            new RemoteServerController(configuration, serverData, new NoServerClient(), commits, branches, transactions),
            localChanges, transactions, models, publisher, commits, branches, Array.Empty<IExternalRepositoryDataProvider>());

        var provider = new RepositoryDataProvider(configuration, workingCopy, schema, new PipeSchema(), publisher, commits, localChanges,
            transactions, branches, publisher, new TransientModel(fieldFactory, models, workingCopy), new GuidCreator());
        // Inserted at the front, so Close disposes the provider before the project data providers
        // it was built on.
        _opened.Insert(0, provider);
        return provider;
    }

    // A new project attached to a server, wired as in Open.
    private RemoteServerController OpenAttached(ICollaborationVCSClient client, out RemoteServerProjectDataProvider serverData)
    {
        var streams = DataStreamTests.CreateFactory();
        // A new project, as in Open, but carrying collaboration settings, so the controller treats
        // it as attached.
        var configuration = new ProjectConfiguration(false, _folder, "project.gal",
            collaborationProjectConfiguration: new CollaborationProjectConfiguration(false, "http://server", "demo"));
        var commitsData = new CommitsProjectDataProvider(configuration, streams, new CommitsSerializer());
        var branchesData = new BranchesProjectDataProvider(configuration, streams, new BranchesSerializer());
        // The fake clients throw on transaction calls, so the operation serializer gets no atomic
        // serializers.
        var transactionsData = new TransactionsProjectDataProvider(configuration, streams, new TransactionsSerializer(new OperationsSerializer([])));
        // Handed out so a test can seed the stored remote commit ids before pulling.
        serverData = new RemoteServerProjectDataProvider(configuration, streams);
        foreach (var data in new IProjectDataProvider[] { commitsData, branchesData, transactionsData, serverData })
        {
            data.InitializeBlankData();
            _opened.Add((IDisposable)data);
        }

        // The controller gets the same commit, branch and transaction data the loop above
        // initialized.
        return new RemoteServerController(configuration, serverData, client, new CommitsProvider(commitsData),
            new BranchesProvider(branchesData), new TransactionsProvider(transactionsData));
    }

    /// <summary>
    /// Clearing the list after disposal makes a second Close, such as the one Dispose runs, do
    /// nothing.
    /// </summary>
    private void Close()
    {
        _opened.ForEach(d => d.Dispose());
        _opened.Clear();
    }

    public void Dispose()
    {
        Close();
        // Runs after Close so the data providers are disposed before their folder is deleted
        // recursively.
        if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
    }

    [Fact]
    public void FieldValueWrittenThroughWriteAccessIsReadBackAfterTheProjectIsReopened()
    {
        // A blank project; the same folder is reopened further down.
        var provider = Open(openExisting: false);
        var write = provider.GetWriteAccess();
        var modelId = write.CreateModel();
        var pipe = write.NewInstance(modelId, Pipe);
        // The root object is checked again after reopening.
        write.SetRootModelObjectId(modelId, pipe);
        write.SetValue(pipe, Height, 2.5);
        write.CommitTransaction(new TransactionInfo(TransactionDescription.Default, TransactionMode.Default));

        // Readable at once, before anything is closed.
        Assert.Equal(2.5, provider.GetReadAccess().GetValue<double>(pipe, Height));
        // Releases the files so the next Open can reopen them.
        Close();

        // The working copy is replayed from the local changes stored through the data streams.
        var read = Open(openExisting: true).GetReadAccess();
        Assert.Equal(pipe, read.GetRootModelId(modelId));
        Assert.Equal(2.5, read.GetValue<double>(pipe, Height));
        // The single committed transaction is back on the undo stack after reopening.
        Assert.Equal(1, read.UndoStackCount);
    }

    [Fact]
    public void RolledBackAndUndoneValuesLeaveTheCommittedOneAndACommitKeepsIt()
    {
        var provider = Open(openExisting: false);
        var write = provider.GetWriteAccess();
        var read = provider.GetReadAccess();
        var modelId = write.CreateModel();
        var pipe = write.NewInstance(modelId, Pipe);
        write.SetValue(pipe, Height, 1.0);
        write.CommitTransaction(new TransactionInfo(TransactionDescription.Default, TransactionMode.Default));

        // Uncommitted 7.0 is dropped by the rollback, leaving the committed 1.0.
        write.SetValue(pipe, Height, 7.0);
        write.Rollback();
        Assert.Equal(1.0, read.GetValue<double>(pipe, Height));

        // Committing 3.0 and undoing it returns to 1.0, with the undone transaction available to
        // redo.
        write.SetValue(pipe, Height, 3.0);
        write.CommitTransaction(new TransactionInfo(TransactionDescription.Default, TransactionMode.Default));
        write.Undo();
        Assert.Equal(1.0, read.GetValue<double>(pipe, Height));
        Assert.True(read.CanRedo);

        // The first commit needs a branch; the committed transactions leave the undo stack.
        var commitId = write.CreateCommitInNewBranch("pipe", "main");
        // The new commit becomes the current one.
        Assert.Equal(commitId, read.GetCurrentCommitId());
        Assert.Equal(0, read.UndoStackCount);
        Assert.False(read.CanRedo);
        // Stripping that first commit succeeds and leaves the model absent.
        Assert.Equal(StripResult.Succeed, write.TryStrip(commitId));
        Assert.False(read.IsModel(modelId));
    }

    [Fact]
    public void RollingBackTheLastOfTwoIdsAddedTogetherKeepsTheFirstInTheFile()
    {
        var first = new TransactionId();
        // Only the local-changes provider is used, over a blank project in the test folder.
        using (var data = new LocalChangesProjectDataProvider(new ProjectConfiguration(false, _folder, "project.gal"), DataStreamTests.CreateFactory(), new LocalChangesSerializer()))
        {
            data.InitializeBlankData();
            // Two ids are added in one call, and the rollback removes one.
            data.AddChanges([first, new TransactionId()]);
            data.Rollback(1);
        }

        // Reopening from the files shows what was actually persisted: only the first id.
        using var reopened = new LocalChangesProjectDataProvider(new ProjectConfiguration(true, _folder, "project.gal"), DataStreamTests.CreateFactory(), new LocalChangesSerializer());
        reopened.OpenExistingData();
        Assert.Equal(1, reopened.LocalChanges.Count);
        Assert.Equal(first, reopened.LocalChanges[0]);
    }

    [Fact]
    public void ABackwardReferenceAddedAgainIsKeptWhenTheRepeatedAddIsReverted()
    {
        // An object state of type Pipe with random model and object ids, and no repository around
        // it.
        IObjectStateInternal pipe = new ObjectState(
            new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())), new PipeSchema(), new FieldFactory(DataStreamTests.Schema.Value));
        var owner = new DataReferenceFieldId("Owner");
        var holder = new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

        pipe.AddBackwardReferenceId(owner, holder);
        // The repeated add changes nothing, so undoing it must not take the reference away.
        pipe.AddBackwardReferenceId(owner, holder)?.Invoke();

        Assert.True(pipe.GetBackwardReferences(owner).Contains(holder));
    }

    [Fact]
    public async Task PullingAgainABranchThatHasNoCommitOnTheServerIsNoNameClash()
    {
        // The server always reports one branch, "main", with no commits; the test passes if
        // neither pull throws.
        var controller = OpenAttached(new BranchesOnlyServerClient(new Branch(new BranchId(), "main")), out _);

        await controller.PullAsync(CancellationToken.None);
        // The second pull meets the branch already stored by the first.
        await controller.PullAsync(CancellationToken.None);
    }

    [Fact]
    public async Task CommitIdsTheServerNoLongerReportsLeaveTheServerCommitIds()
    {
        // A server with no branches and no commits.
        var controller = OpenAttached(new BranchesOnlyServerClient(), out var serverData);
        // The stored ids now name a commit the server does not report.
        serverData.AddRemoteKnownCommits([new CommitId()]);
        controller.SetNewConfiguration(controller.GetCurrentConfiguration()); // reloads the stored ids

        await controller.PullAsync(CancellationToken.None);

        // After the pull the stale id is gone, leaving zero server commit ids.
        Assert.Equal(0, controller.GetServerCommitIds().Count);
    }
}
