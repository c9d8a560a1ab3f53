using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.Server;
using Galmeria.Collaboration.ServerDataProvider;
using Galmeria.Collaboration.VCS;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Galmeria.Collaboration.Server.Tests.Collaboration;

/// <summary>
/// The collaboration server (046) run in-process through its own Startup, over a data folder of its own.
/// </summary>
public sealed class CollaborationServerTests : IDisposable
{
    private const string DataStreamMediaType = "application/cwdatastream";

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "galmeria-server-" + Guid.NewGuid().ToString("N"));
    private readonly CultureInfo? _defaultCulture = CultureInfo.DefaultThreadCurrentCulture;
    private readonly CultureInfo? _defaultUICulture = CultureInfo.DefaultThreadCurrentUICulture;
    private TestServer _server;
    private HttpClient _client;

    public CollaborationServerTests()
    {
        (_server, _client) = Start();
    }

    public void Dispose()
    {
        _client.Dispose();
        _server.Dispose();
        // Startup sets the process-wide cultures from PreferredCulture; the other tests get theirs back.
        CultureInfo.DefaultThreadCurrentCulture = _defaultCulture;
        CultureInfo.DefaultThreadCurrentUICulture = _defaultUICulture;
        Directory.Delete(_dataFolder, true);
    }

    private (TestServer, HttpClient) Start()
    {
        var settings = new Dictionary<string, string?>
        {
            ["PreferredCulture"] = CultureInfo.CurrentCulture.Name,
            [DataFolderManager.DataFolderKey] = _dataFolder
        };
        var builder = new WebHostBuilder()
            .ConfigureAppConfiguration(configuration => configuration.AddInMemoryCollection(settings))
            .UseStartup<Startup>();
        var server = new TestServer(builder);
        return (server, server.CreateClient());
    }

    private void Restart()
    {
        _client.Dispose();
        _server.Dispose();
        (_server, _client) = Start();
    }

    private T Service<T>() where T : notnull => _server.Services.GetRequiredService<T>();

    private async Task<HttpResponseMessage> PostAsync<T>(string route, IEnumerable<T> items, Action<IDataStream, T> serialize)
    {
        var memory = new MemoryStream();
        using (var stream = Service<IConcurrentBinaryDataStreamFactory>().CreateDataStream(memory))
        {
            foreach (var item in items)
                serialize(stream, item);
            stream.Flush();
        }

        var content = new ByteArrayContent(memory.ToArray());
        content.Headers.ContentType = new MediaTypeHeaderValue(DataStreamMediaType);
        return await _client.PostAsync(route, content);
    }

    private async Task<(HttpStatusCode Status, IDataStream Body)> GetAsync(string route)
    {
        var response = await _client.GetAsync(route);
        return (response.StatusCode, Read(await response.Content.ReadAsByteArrayAsync()));
    }

    private IDataStream Read(byte[] body) => Service<IConcurrentBinaryDataStreamFactory>().CreateDataStream(new MemoryStream(body));

    private static List<T> ReadAll<T>(IDataStream stream, Func<IDataStream, T> deserialize)
    {
        var items = new List<T>();
        while (stream.Position != stream.Length)
            items.Add(deserialize(stream));
        return items;
    }

    private static Transaction NewTransaction()
    {
        var root = new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
        return new Transaction(new Operation[] { new NewModelOperation(root.ModelId), new SetRootObjectInModelOperation(root) },
            new TransactionId(), TransactionDescription.Default);
    }

    [Fact]
    public async Task ProjectsAreListedAndCreatedAndAnEmptyOrRepeatedNameIsRefused()
    {
        Assert.Empty(await _client.GetFromJsonAsync<string[]>("api/Projects") ?? throw new InvalidOperationException());

        Assert.Equal(HttpStatusCode.OK, (await _client.PostAsync("api/Projects?name=demo", null)).StatusCode);
        Assert.Equal(new[] { "demo" }, await _client.GetFromJsonAsync<string[]>("api/Projects"));

        var repeated = await _client.PostAsync("api/Projects?name=demo", null);
        Assert.Equal(HttpStatusCode.BadRequest, repeated.StatusCode);
        Assert.Equal("The project demo already exists.", (await repeated.Content.ReadFromJsonAsync<ErrorBody>())?.Message);

        // An empty or blank name does not bind (the parameter is required); a name that is no folder name reaches
        // the store, which refuses it rather than step out of its data folder.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsync("api/Projects?name=", null)).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsync("api/Projects?name=%20", null)).StatusCode);
        var outside = await _client.PostAsync("api/Projects?name=..", null);
        Assert.Equal(HttpStatusCode.BadRequest, outside.StatusCode);
        Assert.Equal("\"..\" cannot be a project name: it is empty or holds characters a folder name cannot have.",
            (await outside.Content.ReadFromJsonAsync<ErrorBody>())?.Message);
        Assert.Equal(new[] { "demo" }, await _client.GetFromJsonAsync<string[]>("api/Projects"));
    }

    private sealed record ErrorBody(string Message);

    [Fact]
    public async Task BranchesCommitsAndTransactionsComeBackInTheDataStreamFormatAlsoAfterARestart()
    {
        await _client.PostAsync("api/Projects?name=demo", null);
        var branch = new Branch(new BranchId(), "main");
        var first = NewTransaction();
        var second = NewTransaction();
        var commit = new Commit(new CommitId(), CommitId.EmptyId, branch.Id, new[] { first.Id, second.Id }, "first");

        Assert.Equal(HttpStatusCode.OK, (await PostAsync("api/Branches?project=demo", new[] { branch }, Service<IBranchesSerializer>().Serialize)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await PostAsync("api/Transactions?project=demo", new[] { first, second }, Service<ITransactionsSerializer>().Serialize)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await PostAsync("api/Commits?project=demo", new[] { commit }, Service<ICommitsSerializer>().Serialize)).StatusCode);
        var sizes = await _client.GetFromJsonAsync<long[]>($"api/Transactions/GetSizes?project=demo&ids={first.Id.ToGuid()}&ids={second.Id.ToGuid()}");

        Restart();

        var (_, branches) = await GetAsync("api/Branches?project=demo");
        var storedBranch = Assert.Single(ReadAll(branches, Service<IBranchesSerializer>().Deserialize));
        Assert.Equal((branch.Id, "main"), (storedBranch.Id, storedBranch.BranchName));

        var (_, commits) = await GetAsync("api/Commits?project=demo");
        var storedCommit = Assert.Single(ReadAll(commits, Service<ICommitsSerializer>().Deserialize));
        Assert.Equal((commit.Id, commit.ParentId, commit.BranchId, "first"), (storedCommit.Id, storedCommit.ParentId, storedCommit.BranchId, storedCommit.Message));
        Assert.Equal(new[] { first.Id, second.Id }, storedCommit.TransactionsIds);

        // The ids go in the query, and the transactions come back in their order.
        var (status, body) = await GetAsync($"api/Transactions?project=demo&ids={second.Id.ToGuid()}&ids={first.Id.ToGuid()}");
        Assert.Equal(HttpStatusCode.OK, status);
        var transactions = ReadAll(body, Service<ITransactionsSerializer>().Deserialize);
        Assert.Equal(new[] { second.Id, first.Id }, transactions.Select(t => t.Id));
        Assert.Equal(new[] { typeof(NewModelOperation), typeof(SetRootObjectInModelOperation) }, transactions[0].Operations.Select(o => o.GetType()));

        // Each size is that of the transaction as the serializer writes it, and it is kept across the restart.
        var written = new MemoryStream();
        using (var stream = Service<IConcurrentBinaryDataStreamFactory>().CreateDataStream(written))
        {
            Service<ITransactionsSerializer>().Serialize(stream, first);
            Assert.Equal(stream.Length, sizes![0]);
        }
        Assert.Equal(sizes, await _client.GetFromJsonAsync<long[]>($"api/Transactions/GetSizes?project=demo&ids={first.Id.ToGuid()}&ids={second.Id.ToGuid()}"));
    }

    [Fact]
    public async Task ACommitWithAnUnknownParentBranchOrTransactionIsRefusedAndNotStored()
    {
        await _client.PostAsync("api/Projects?name=demo", null);
        var branch = new Branch(new BranchId(), "main");
        var transaction = NewTransaction();
        await PostAsync("api/Branches?project=demo", new[] { branch }, Service<IBranchesSerializer>().Serialize);
        await PostAsync("api/Transactions?project=demo", new[] { transaction }, Service<ITransactionsSerializer>().Serialize);

        var unknownParent = new Commit(new CommitId(), new CommitId(), branch.Id, new[] { transaction.Id }, "orphan");
        var unknownBranch = new Commit(new CommitId(), CommitId.EmptyId, new BranchId(), new[] { transaction.Id }, "no branch");
        var unknownTransaction = new Commit(new CommitId(), CommitId.EmptyId, branch.Id, new[] { new TransactionId() }, "no transaction");

        foreach (var (commit, error) in new[] { (unknownParent, "parent commit"), (unknownBranch, "branch"), (unknownTransaction, "transaction") })
        {
            var response = await PostAsync("api/Commits?project=demo", new[] { commit }, Service<ICommitsSerializer>().Serialize);
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains($"The {error} ", Read(await response.Content.ReadAsByteArrayAsync()).DeserializeString());
        }

        // A child may come in the same post as its parent.
        var root = new Commit(new CommitId(), CommitId.EmptyId, branch.Id, new[] { transaction.Id }, "root");
        var child = new Commit(new CommitId(), root.Id, branch.Id, Array.Empty<TransactionId>(), "child");
        Assert.Equal(HttpStatusCode.OK, (await PostAsync("api/Commits?project=demo", new[] { root, child }, Service<ICommitsSerializer>().Serialize)).StatusCode);

        var (_, commits) = await GetAsync("api/Commits?project=demo");
        Assert.Equal(new[] { root.Id, child.Id }, ReadAll(commits, Service<ICommitsSerializer>().Deserialize).Select(c => c.Id));
    }

    [Fact]
    public async Task AnUnknownProjectOrTransactionIsAnsweredWith404AndItsMessage()
    {
        var (status, body) = await GetAsync("api/Branches?project=zzz");
        Assert.Equal(HttpStatusCode.NotFound, status);
        Assert.Equal("Unknown project zzz", body.DeserializeString());

        await _client.PostAsync("api/Projects?name=demo", null);
        var unknown = new TransactionId();
        (status, body) = await GetAsync($"api/Transactions?project=demo&ids={unknown.ToGuid()}");
        Assert.Equal(HttpStatusCode.NotFound, status);
        Assert.Equal($"The transaction {unknown} is unknown.", body.DeserializeString());
    }

    [Fact]
    public async Task TheOpenApiDocumentListsTheRoutes()
    {
        var document = await _client.GetStringAsync("swagger/v1/swagger.json");

        foreach (var operation in new[] { "Projects_Get", "Projects_Post", "Branches_Get", "Branches_Post", "Commits_Get", "Commits_Post",
                     "Transactions_Get", "Transactions_GetSizes", "Transactions_Post" })
            Assert.Contains($"\"operationId\": \"{operation}\"", document);
    }

    [Fact]
    public void TheDataFolderMustBeSetAndIsHeldByOneServerAtATime()
    {
        Assert.Throws<DataFolderException>(() => new DataFolderManager(new ConfigurationBuilder().Build()));

        var settings = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { [DataFolderManager.DataFolderKey] = _dataFolder }).Build();
        // The running test server holds the folder; once it stops, another manager can take it.
        Assert.Throws<DataFolderException>(() => new DataFolderManager(settings));
        _server.Dispose();
        new DataFolderManager(settings).Dispose();
    }
}
