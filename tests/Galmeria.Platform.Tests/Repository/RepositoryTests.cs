using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Implementation;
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
public sealed class RepositoryTests : Xunit.IAsyncLifetime
{
    private static readonly Length PipeLength = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2.5));
    private static readonly TransactionInfo Transaction = new(TransactionDescription.Default, TransactionMode.Default);

    private readonly string _folder = Directory.CreateTempSubdirectory("galmeria-repository").FullName;
    private INestedLifetime _root = null!;

    public Task InitializeAsync()
    {
        // The repository and what it rests on, loaded as the application's assembly loader (034) loads
        // them: the API (045), its implementation (039), the repository objects (084), the data
        // provider (079) with its collaboration core and serializers (053, 054) and HTTP client (056), the expression evaluator (072) with its functions
        // (071), the formula-value converter (086) and the classification enums that the basic-data
        // families (077) use.
        foreach (var name in new[] { "Galmeria.ModelsRepository", "Galmeria.ModelsRepository.Implementation", "Galmeria.ModelsRepository.Objects.Implementation",
                     "Galmeria.ModelsRepository.CollaborationDataProvider", "Galmeria.CollaborationClient.Implementation", "Galmeria.Collaboration.Core", "Galmeria.Collaboration.Serialization",
                     "Galmeria.ExpressionEvaluator.Implementation", "Galmeria.ExpressionEvaluator.CommonFunctions", "Galmeria.ModelsRepository.Utils",
                     "Galmeria.ObjectsClassification", "Galmeria.ModelsRepository.BasicData", "Galmeria.EventBroker", "Galmeria.ResourceHelpers" })
        {
            System.Reflection.Assembly.Load(name);
        }

        // As ContainerTests.Start: the data streams with their type schema and the graphic symbols.
        _ = typeof(Galmeria.DataStream.Implementation.ConcurrentBinaryDataStreamFactory).Assembly;
        _ = typeof(Galmeria.ModelsRepository.DataProvider.Serialization.Implementation.RunTimeModelFactory).Assembly;
        _ = typeof(Galmeria.GraphicSymbol.GraphicSymbolConstants).Assembly;

        // The collaboration server's client comes with the repository API (056's generated HTTP client
        // is not in the build); a project that is not attached to a server never calls it.
        _root = ApplicationLifetimeStarter.Start(new TestLogger(), new RootLifetimeConfigurationParameters(
            [new InstanceRegistration<IApplicationLifetimeTag>(ContainerTests.ApplicationInformation),
             new InstanceRegistration<IDataProviderLifetimeTag>(new DataStream.CollaborationDataProviderTests.NoServerClient())],
            [], false));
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
}
