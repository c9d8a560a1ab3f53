using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.Products;
using Galmeria.Platform.Tests.Container;

namespace Galmeria.Platform.Tests.Repository;

[Collection("Platform start")]
public sealed partial class RepositoryTests : Xunit.IAsyncLifetime
{
    private static readonly Length PipeLength = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2.5));
    private static readonly TransactionInfo Transaction = new(TransactionDescription.Default, TransactionMode.Default);

    private readonly string _folder = Directory.CreateTempSubdirectory("galmeria-repository").FullName;
    private INestedLifetime _root = null!;

    public Task InitializeAsync()
    {
        _root = ContainerTests.Start(new TestLogger());
        return Task.CompletedTask;
    }

    public async Task DisposeAsync()
    {
        await _root.DisposeAsync();
        Directory.Delete(_folder, true);
    }

    // A project lifetime as 065's project start opens it (ConcurrentProjectLifeTimeManager), with the
    // project's configuration and location; the repository is one of its components.
    private (INestedLifetime Project, IConcurrentRepository Repository) OpenProject(bool openExisting)
    {
        var configuration = new ProjectConfiguration(openExisting, _folder, "Project.gal");
        var project = _root.CreateLifetime<IProjectLifetimeTag>([
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)]);
        return (project, ContainerTests.Resolve<IConcurrentRepository>(project));
    }

    private static ModelId CreatePipe(IConcurrentRepository repository)
    {
        ModelId productId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            Assert.True(product.TryAddPredefinedFamily<IProductName>(out var name));
            name.EditableFacade().SetProperty(f => f.Name, "Pipe");
            Assert.True(product.TryAddPredefinedFamily<ILinearVolume>(out var volume));
            volume.EditableFacade().SetProperty(f => f.Length, PipeLength);
            productId = product.ProductId;
        }, Transaction));
        return productId;
    }

    private static (string Name, Length Length)? Read(IConcurrentRepository repository, ModelId productId)
    {
        using var connection = repository.ReadConnection(true);
        if (!connection.TryGetProduct(productId, out var product))
            return null;

        return (product.GetPredefinedFamilyOrThrow<IProductName>().Facade().Name,
                product.GetPredefinedFamilyOrThrow<ILinearVolume>().Facade().Length);
    }

    [Fact]
    public async Task ProductCreatedInATransactionIsReadUndoneRedoneAndFoundAgainInTheReopenedProject()
    {
        var (project, repository) = OpenProject(openExisting: false);
        var productId = CreatePipe(repository);

        Assert.Equal(("Pipe", PipeLength), Read(repository, productId));

        Assert.True(repository.TryExecuteUndoRedoTransaction(connection => connection.Undo()));
        Assert.Null(Read(repository, productId));
        Assert.True(repository.TryExecuteUndoRedoTransaction(connection => connection.Redo()));
        Assert.Equal(("Pipe", PipeLength), Read(repository, productId));
        await project.DisposeAsync();

        (project, repository) = OpenProject(openExisting: true);
        Assert.Equal(("Pipe", PipeLength), Read(repository, productId));
        await project.DisposeAsync();
    }

    [Fact]
    public async Task TransactionWhoseActionThrowsIsRolledBack()
    {
        var (project, repository) = OpenProject(openExisting: false);
        var productId = CreatePipe(repository);

        Assert.Throws<InvalidOperationException>(() => repository.TryExecuteTransaction(access =>
        {
            access.GetProduct(productId).GetPredefinedFamilyOrThrow<IProductName>().EditableFacade().SetProperty(f => f.Name, "Duct");
            access.NewProduct();
            throw new InvalidOperationException("stop");
        }, Transaction));

        Assert.Equal(("Pipe", PipeLength), Read(repository, productId));
        using (var connection = repository.ReadConnection(false))
        {
            Assert.Single(connection.GetProducts());
        }

        await project.DisposeAsync();
    }

    [Fact]
    public async Task ProjectStartOpensTheRepositoryAndTheRootEndsWithASynchronousDispose()
    {
        var manager = ContainerTests.Resolve<IConcurrentProjectLifeTimeManager>(_root.CreateLifetime());

        await manager.BeginLifeTimeAsync(new ProjectConfiguration(false, _folder, "Project.gal"));

        // The repository started with the project lifetime and made the project's store in its folder.
        Assert.NotEmpty(Directory.EnumerateFiles(_folder, "*", SearchOption.AllDirectories));
        await manager.EndLifeTimeAsync();

        // A host that ends the platform synchronously: the event broker's subscriptions end asynchronously.
        _root.Dispose();
    }

    [Fact]
    public async Task TransactionalConnectionAppliesItsActionsAsOneUndoableTransaction()
    {
        var (project, repository) = OpenProject(openExisting: false);
        var productId = CreatePipe(repository);

        using (var connection = repository.TransactionalConnection(true))
        {
            // The connection reads under the read lock and lets it go while its transaction runs.
            var status = connection.Transaction
                .Do(access => access.GetProduct(productId).GetPredefinedFamilyOrThrow<IProductName>().EditableFacade().SetProperty(f => f.Name, "Duct"))
                .Then(access => access.NewProduct())
                .Apply(Transaction);

            Assert.Equal(RepositoryTransactionApplyStatus.Success, status);
            Assert.Equal(2, connection.UndoStackCount);
            Assert.Equal(2, connection.GetProducts().Count);
        }

        Assert.True(repository.TryExecuteUndoRedoTransaction(connection => connection.Undo()));
        Assert.Equal(("Pipe", PipeLength), Read(repository, productId));
        using (var connection = repository.ReadConnection(false))
        {
            Assert.Single(connection.GetProducts());
            Assert.True(connection.CanRedo);
        }

        await project.DisposeAsync();
    }

    [Fact]
    public async Task VersionControlConnectionsCommitTheLocalTransactions()
    {
        var (project, repository) = OpenProject(openExisting: false);
        CreatePipe(repository);

        using (var connection = repository.VCSReadConnection())
        {
            Assert.NotEqual(0, connection.LocalUncommittedChanges().Count);
        }

        Assert.True(repository.TryExecuteVCSWriteTransaction(connection => connection.CreateCommitInNewBranch("Pipe", "Main"), Transaction));

        using (var connection = repository.VCSReadConnection())
        {
            Assert.Equal(0, connection.LocalUncommittedChanges().Count);
            Assert.Equal("Pipe", connection.GetCommit(connection.GetCurrentCommitId()).Message);
        }

        await project.DisposeAsync();
    }
}
