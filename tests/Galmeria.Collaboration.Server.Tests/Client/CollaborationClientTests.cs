/*
 * Exercises the project and VCS HTTP clients against a Kestrel server started in-process, so
 * requests go over a socket as they would to a running server. xUnit builds the class anew for
 * each test, so each test gets its own server and data folder through the fields. Dispose releases
 * the HttpClient provider and then stops the server. Tests create a project first, because the
 * branch, commit and transaction routes answer 404 for an unknown project. Refusals surface as
 * CollaborationServerException carrying the server's status code and message.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.CollaborationClient;
using Galmeria.CollaborationClient.Implementation;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.Collaboration.Server.Tests.Client;

/// <summary>
/// 056's HTTP clients against the server run in-process.
/// </summary>
public sealed class CollaborationClientTests : IDisposable
{
    /// <summary>
    /// Created per test instance, so every test starts from an empty data folder with no projects.
    /// </summary>
    private readonly InProcessServer _server = new();
    /// <summary>
    /// Shared by every client a test builds, of both kinds; Dispose releases it before the server.
    /// </summary>
    private readonly ConcurrentHttpClientProvider _httpClientProvider = new();

    public void Dispose()
    {
        _httpClientProvider.Dispose();
        _server.Dispose();
    }

    /// <summary>
    /// Takes the data-stream factory and the serializers from the server's own container, so the
    /// client writes and reads exactly what the server expects. BaseUrl must be set here because
    /// the VCS calls take only a project name.
    /// </summary>
    private CollaborationVCSClient NewVCSClient() => new(
        _server.Service<IConcurrentBinaryDataStreamFactory>(), _server.Service<IBranchesSerializer>(),
        _server.Service<ICommitsSerializer>(), _server.Service<ITransactionsSerializer>(), _httpClientProvider)
    {
        BaseUrl = _server.Url
    };

    /// <summary>
    /// Builds a minimal transaction that creates a model and then sets its root object, with fresh
    /// Guids on every call.
    /// </summary>
    private static Transaction NewTransaction()
    {
        var root = new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
        return new Transaction(new Operation[] { new NewModelOperation(root.ModelId), new SetRootObjectInModelOperation(root) },
            new TransactionId(), TransactionDescription.Default);
    }

    [Fact]
    public async Task ProjectsAreCreatedAndListedAndARefusalCarriesTheServersMessage()
    {
        var client = new CollaborationProjectClient(_httpClientProvider);

        await client.CreateProjectAsync(_server.Url, "demo", CancellationToken.None);
        Assert.Equal(new[] { "demo" }, await client.GetProjectsAsync(_server.Url, CancellationToken.None));

        // Creating the same name a second time is refused; the exception carries the HTTP status
        // and the server's text unchanged.
        var refused = await Assert.ThrowsAsync<CollaborationServerException>(() => client.CreateProjectAsync(_server.Url, "demo", CancellationToken.None));
        Assert.Equal((400, "The project demo already exists."), (refused.StatusCode, refused.Message));
    }

    [Fact]
    public async Task BranchesCommitsAndTransactionsPushedThroughTheClientAreReadBack()
    {
        await new CollaborationProjectClient(_httpClientProvider).CreateProjectAsync(_server.Url, "demo", CancellationToken.None);
        var client = NewVCSClient();
        var branch = new Branch(new BranchId(), "main");
        var first = NewTransaction();
        var second = NewTransaction();
        // CommitId.EmptyId as parent makes this a root commit; it lists both transactions by id.
        var commit = new Commit(new CommitId(), CommitId.EmptyId, branch.Id, new[] { first.Id, second.Id }, "first");

        // Branches and transactions go up before the commit that names them, since the server
        // refuses a commit whose branch or transactions it does not know.
        await client.PostBranchesAsync("demo", new[] { branch }, CancellationToken.None);
        await client.PostTransactionsAsync("demo", new[] { first, second }, CancellationToken.None);
        await client.PostCommitsAsync("demo", new[] { commit }, CancellationToken.None);

        Assert.Equal(new[] { (branch.Id, "main") }, (await client.GetBranchesAsync("demo", CancellationToken.None)).Select(b => (b.Id, b.BranchName)));
        var storedCommit = Assert.Single(await client.GetCommitsAsync("demo", CancellationToken.None));
        Assert.Equal((commit.Id, "first"), (storedCommit.Id, storedCommit.Message));
        Assert.Equal(new[] { first.Id, second.Id }, storedCommit.TransactionsIds);

        // The ids go in the query; the transactions and their sizes come back in the order asked.
        var transactions = await client.GetTransactionsAsync("demo", new[] { second.Id, first.Id }, CancellationToken.None);
        Assert.Equal(new[] { second.Id, first.Id }, transactions.Select(t => t.Id));
        Assert.Equal(new[] { typeof(NewModelOperation), typeof(SetRootObjectInModelOperation) }, transactions[0].Operations.Select(o => o.GetType()));
        // Here the sizes are only checked to be positive; the server tests compare them with the
        // serialized length.
        var sizes = await client.GetTransactionSizesAsync("demo", new[] { first.Id, second.Id }, CancellationToken.None);
        Assert.Equal(2, sizes.Count);
        Assert.All(sizes, size => Assert.True(size > 0));
    }

    [Fact]
    public async Task AnUnknownProjectOrARefusedCommitIsReportedWithTheServersMessage()
    {
        var client = NewVCSClient();

        // No project exists yet, so the name is unknown and the server answers 404.
        var unknown = await Assert.ThrowsAsync<CollaborationServerException>(() => client.GetBranchesAsync("zzz", CancellationToken.None));
        Assert.Equal((404, "Unknown project zzz"), (unknown.StatusCode, unknown.Message));

        await new CollaborationProjectClient(_httpClientProvider).CreateProjectAsync(_server.Url, "demo", CancellationToken.None);
        // Both its parent and its branch are unknown to the server; the assertions only require
        // status 400 and a message that mentions the parent commit.
        var orphan = new Commit(new CommitId(), new CommitId(), new BranchId(), Array.Empty<TransactionId>(), "orphan");
        var refused = await Assert.ThrowsAsync<CollaborationServerException>(() => client.PostCommitsAsync("demo", new[] { orphan }, CancellationToken.None));
        Assert.Equal(400, refused.StatusCode);
        Assert.Contains("parent commit", refused.Message);
    }
}
