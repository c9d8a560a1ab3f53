/*
 * Exercises the repository API and its version-control controller against one collaboration server
 * that runs in-process. The ServerCollection fixture shares that server across every test. Each
 * test instance owns a temporary folder and a unique project name, opens repositories under that
 * folder, and in Dispose closes them and deletes the folder. The helpers add a named pipe product
 * in a transaction, read its name and length back, and get the current commit. The tests cover
 * push and pull between two repositories, a push to a missing server project, renaming a branch,
 * checkout of an earlier commit and stripping a local commit.
 */
using Galmeria.Api.Repository;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.CollaborationClient.Implementation;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

using Galmeria.Collaboration.Server.Tests.Client;

namespace Galmeria.Repository.Api.Tests.Repository;

/// <summary>
/// One server for every test of this process, started before any repository is opened.
/// </summary>
[CollectionDefinition(Name)]
public sealed class ServerCollection : ICollectionFixture<InProcessServer>
{
    /// <summary>
    /// The CollectionDefinition and the Collection attribute use this one constant, so the test
    /// class joins this fixture.
    /// </summary>
    public const string Name = "Collaboration server";
}


/// <summary>
/// 051's public API as its caller uses it (open a repository, change it, and commit, push, pull through the
/// VCS controller) against the server run in-process.
/// </summary>
[Collection(ServerCollection.Name)]
public sealed class RepositoryApiTests : IDisposable
{
    /// <summary>
    /// Every product gets this 2.5 m length, so reads can compare against one value.
    /// </summary>
    private static readonly Length PipeLength = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2.5));

    private readonly InProcessServer _server;
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder and project
    /// name from these initialisers.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("galmeria-api").FullName;
    /// <summary>
    /// Opened repositories are kept here so Dispose can close them before it deletes the folder
    /// they live in.
    /// </summary>
    private readonly List<IDisposable> _repositories = new();
    private readonly string _project = "demo" + Guid.NewGuid().ToString("N");

    public RepositoryApiTests(InProcessServer server)
    {
        _server = server;
    }

    public void Dispose()
    {
        foreach (var repository in _repositories)
            repository.Dispose();
        Directory.Delete(_folder, true);
    }

    private IConcurrentRepository OpenNew(string name)
    {
        var repository = new ApiConcurrentRepositoryFactory().OpenNewRepository(new ProjectLocation(Path.Combine(_folder, name), name + ".gal"));
        _repositories.Add((IDisposable)repository);
        return repository;
    }

    private void CreateServerProject(string name)
    {
        using var httpClientProvider = new ConcurrentHttpClientProvider();
        // Blocks on the async call because the helper is synchronous.
        new CollaborationProjectClient(httpClientProvider).CreateProjectAsync(_server.Url, name, CancellationToken.None).GetAwaiter().GetResult();
    }

    private static ModelId CreatePipe(IConcurrentRepository repository, string name)
    {
        // Assigned inside the transaction body. If TryExecuteTransaction returns false, the assert
        // fails before the default value could be returned.
        ModelId productId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            Assert.True(product.TryAddPredefinedFamily<IProductName>(out var productName));
            productName.EditableFacade().SetProperty(f => f.Name, name);
            Assert.True(product.TryAddPredefinedFamily<ILinearVolume>(out var volume));
            volume.EditableFacade().SetProperty(f => f.Length, PipeLength);
            productId = product.ProductId;
        }, TransactionDescription.AddingProduct));
        return productId;
    }

    /// <summary>
    /// Returns null when the product is absent from the current working copy; tests use this to
    /// tell whether a commit's changes are checked out.
    /// </summary>
    private static (string Name, Length Length)? Read(IConcurrentRepository repository, ModelId productId)
    {
        using var connection = repository.ReadConnection(true);
        if (!connection.TryGetProduct(productId, out var product))
            return null;

        return (product.GetPredefinedFamilyOrThrow<IProductName>().Facade().Name,
                product.GetPredefinedFamilyOrThrow<ILinearVolume>().Facade().Length);
    }

    private static global::Galmeria.Collaboration.VCS.CommitId CurrentCommit(IConcurrentRepository repository)
    {
        using var connection = repository.VCSReadConnection();
        return connection.GetCurrentCommitId();
    }

    [Fact]
    public void ACommitPushedFromOneRepositoryIsPulledIntoAnotherWithItsValues()
    {
        CreateServerProject(_project);
        var first = OpenNew("first");
        var vcs = ApiRepositoryVCSControllerFactory.CreateVCSController(first);
        Assert.True(vcs.SetServerConfiguration(false, _server.Url, _project));
        var pipeId = CreatePipe(first, "Pipe");
        Assert.True(vcs.CreateCommitInNewBranch("a pipe", "main"));
        // The push output is passed as the assert message, so a failure shows its text.
        Assert.True(vcs.PushAll(out var pushed), pushed.ToString());

        var second = OpenNew("second");
        var secondVcs = ApiRepositoryVCSControllerFactory.CreateVCSController(second);
        Assert.True(secondVcs.SetServerConfiguration(false, _server.Url, _project));
        Assert.True(secondVcs.Pull(out var pulled), pulled.ToString());

        using (var connection = second.VCSReadConnection())
        {
            // Exactly one commit arrived. It keeps the first repository's message and branch name
            // and is recorded as present on the server.
            var commit = Assert.Single(connection.GetCommits().AsEnumerable());
            Assert.Equal(("a pipe", "main"), (commit.Message, connection.GetBranch(commit.BranchId).BranchName));
            Assert.True(connection.GetServerCommitIds().Contains(commit.Id));
        }

        // A pull brings the commits; the working copy moves to them by a checkout.
        Assert.Null(Read(second, pipeId));
        // Checking out the first repository's current commit in the second one makes the pipe
        // readable with its values.
        Assert.True(secondVcs.Checkout(CurrentCommit(first)));
        Assert.Equal(("Pipe", PipeLength), Read(second, pipeId));
    }

    [Fact]
    public void APushToAServerProjectThatDoesNotExistFailsWithTheServersMessageAndPushesNothing()
    {
        var repository = OpenNew("first");
        var vcs = ApiRepositoryVCSControllerFactory.CreateVCSController(repository);
        // The project "nowhere" is never created on the server.
        Assert.True(vcs.SetServerConfiguration(false, _server.Url, "nowhere"));
        CreatePipe(repository, "Pipe");
        Assert.True(vcs.CreateCommitInNewBranch("a pipe", "main"));

        Assert.False(vcs.PushAll(out var result));
        Assert.False(result.Succeeded);
        // The server's error text comes through unchanged.
        Assert.Equal("Unknown project nowhere", result.ErrorMessage);
        // Pushing that single commit fails as well.
        Assert.False(vcs.PushSelectedCommit(CurrentCommit(repository), out result));

        using var connection = repository.VCSReadConnection();
        // No commit is recorded as being on the server.
        Assert.True(connection.GetServerCommitIds().IsEmpty);
    }

    [Fact]
    public void ABranchIsRenamed()
    {
        var repository = OpenNew("first");
        var vcs = ApiRepositoryVCSControllerFactory.CreateVCSController(repository);
        CreatePipe(repository, "Pipe");
        Assert.True(vcs.CreateCommitInNewBranch("a pipe", "main"));

        global::Galmeria.Collaboration.VCS.BranchId branchId;
        // The branch id is taken from the commit the controller has just created.
        using (var connection = repository.VCSReadConnection())
            branchId = connection.GetCommit(connection.GetCurrentCommitId()).BranchId;

        Assert.True(vcs.RenameBranch(branchId, "trunk"));

        using (var connection = repository.VCSReadConnection())
            Assert.Equal("trunk", connection.GetBranch(branchId).BranchName);
    }

    [Fact]
    public void CheckoutOfAnEarlierCommitShowsTheModelAsItWasThen()
    {
        var repository = OpenNew("first");
        var vcs = ApiRepositoryVCSControllerFactory.CreateVCSController(repository);
        var pipeId = CreatePipe(repository, "Pipe");
        Assert.True(vcs.CreateCommitInNewBranch("a pipe", "main"));
        var firstCommit = CurrentCommit(repository);
        // The second product uses the same helper under another name, so both share PipeLength.
        var ductId = CreatePipe(repository, "Duct");
        Assert.True(vcs.CreateCommit("a duct"));
        var secondCommit = CurrentCommit(repository);

        // Going back to the first commit shows the pipe but not the duct, which only the second
        // commit holds.
        Assert.True(vcs.Checkout(firstCommit));
        Assert.Equal(firstCommit, CurrentCommit(repository));
        Assert.Equal(("Pipe", PipeLength), Read(repository, pipeId));
        Assert.Null(Read(repository, ductId));

        Assert.True(vcs.Checkout(secondCommit));
        Assert.Equal(("Duct", PipeLength), Read(repository, ductId));
    }

    [Fact]
    public void AStrippedCommitGoesWithItsChangesAndACommitTheServerHasIsNotStripped()
    {
        CreateServerProject(_project);
        var repository = OpenNew("first");
        var vcs = ApiRepositoryVCSControllerFactory.CreateVCSController(repository);
        Assert.True(vcs.SetServerConfiguration(false, _server.Url, _project));
        var pipeId = CreatePipe(repository, "Pipe");
        Assert.True(vcs.CreateCommitInNewBranch("a pipe", "main"));
        var firstCommit = CurrentCommit(repository);
        Assert.True(vcs.PushAll(out _));
        var ductId = CreatePipe(repository, "Duct");
        Assert.True(vcs.CreateCommit("a duct"));
        var secondCommit = CurrentCommit(repository);

        // Stripping the unpushed second commit moves the current commit back to the first and
        // removes the duct; only the first commit remains.
        Assert.True(vcs.Strip(secondCommit, out var output));
        Assert.True(output.Succeeded);
        Assert.Equal(firstCommit, CurrentCommit(repository));
        Assert.Null(Read(repository, ductId));
        Assert.Equal(("Pipe", PipeLength), Read(repository, pipeId));
        using (var connection = repository.VCSReadConnection())
            Assert.Equal(new[] { firstCommit }, connection.GetCommits().AsEnumerable().Select(c => c.Id));

        // The pushed commit is on the server: stripping it is refused and changes nothing.
        Assert.False(vcs.Strip(firstCommit, out output));
        // Strip of the pushed commit fails, and its error message contains "not a local commit".
        Assert.Contains("not a local commit", output.ErrorMessage);
        Assert.Equal(("Pipe", PipeLength), Read(repository, pipeId));
    }
}
