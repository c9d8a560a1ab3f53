/*
 * Exercises repository services through the container the platform start builds. xUnit calls
 * InitializeAsync before each test, which starts a root lifetime, opens a project lifetime over a
 * temporary folder and resolves the repository. Tests write through Execute transactions, carrying
 * ids out in captured locals, and then read through new read connections or services resolved from
 * the project lifetime. CreatePlacedPipe builds the nested pipe, assembly and building several
 * tests share. The clone tests open a second project lifetime in another folder, and DisposeAsync
 * disposes the second, project and root lifetimes in that order before deleting the folders.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.BasicData.Levels;
using Galmeria.ModelsRepository.CloneComparer;
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.DefaultFamilyParameters;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.SpaceModel;
using Galmeria.ModelsRepository.Utils;
using Galmeria.ModelsRepository.Views;
using Galmeria.Platform.Tests.Container;

namespace Galmeria.Platform.Tests.RepositoryServices;

// The repository services (037, 082, 086, 092) in the repository that the platform start opens.
[Collection("Platform start")]
public sealed class RepositoryServicesTests : Xunit.IAsyncLifetime
{
    /// <summary>
    /// One transaction description and mode reused by every transaction.
    /// </summary>
    private static readonly TransactionInfo Transaction = new(TransactionDescription.Default, TransactionMode.Default);

    /// <summary>
    /// The directory is created when the field is initialized, so it exists for every test and
    /// DisposeAsync can always delete it.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("galmeria-services").FullName;
    /// <summary>
    /// Assigned in InitializeAsync, which xUnit runs before each test.
    /// </summary>
    private INestedLifetime _root = null!;
    private INestedLifetime _project = null!;
    private IConcurrentRepository _repository = null!;
    /// <summary>
    /// Created for every test as well, though only the cloning tests use it.
    /// </summary>
    private readonly string _secondFolder = Directory.CreateTempSubdirectory("galmeria-clones").FullName;
    /// <summary>
    /// Set only by tests that open a second project; otherwise it stays null and is not disposed.
    /// </summary>
    private INestedLifetime? _second;

    public Task InitializeAsync()
    {
        _root = ContainerTests.Start(new TestLogger());
        _project = OpenProject(_folder);
        _repository = ContainerTests.Resolve<IConcurrentRepository>(_project);
        return Task.CompletedTask;
    }

    /// <summary>
    /// A child of the root lifetime tagged IProjectLifetimeTag, with the configuration and its
    /// project location registered as instances so project-scoped services can resolve them. The
    /// false flag makes it a new project in the given folder.
    /// </summary>
    private INestedLifetime OpenProject(string folder)
    {
        var configuration = new ProjectConfiguration(false, folder, "Project.gal");
        return _root.CreateLifetime<IProjectLifetimeTag>([
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)]);
    }

    /// <summary>
    /// Each project lifetime is disposed before its folder is deleted, and the project before the
    /// root it was created from.
    /// </summary>
    public async Task DisposeAsync()
    {
        if (_second is not null)
            await _second.DisposeAsync();
        Directory.Delete(_secondFolder, true);
        await _project.DisposeAsync();
        await _root.DisposeAsync();
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// A pure translation in meters with identity axes; for example, Translation(1, 2, 3) moves the
    /// origin to (1, 2, 3).
    /// </summary>
    private static TransformationMatrix Translation(double x, double y, double z) =>
        new(new Position3D(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z)),
            Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

    /// <summary>
    /// A failed transaction fails the test. Writable objects exist only inside the action, so tests
    /// copy ids out through captured locals.
    /// </summary>
    private void Execute(Action<RepositoryWriteAccess> action) => Assert.True(_repository.TryExecuteTransaction(action, Transaction));

    [Fact]
    public void FamilyInitializersFillANewLevelLeaderAndVentilationEquipment()
    {
        ModelId productId = default;
        Execute(access =>
        {
            var product = access.NewProduct();
            // Each predefined family is filled by its initializer when added; the values are
            // checked after the commit.
            Assert.True(product.TryAddPredefinedFamily<ILevel>(out _));
            Assert.True(product.TryAddPredefinedFamily<Galmeria.ModelsRepository.VentilationData.ILinearVentilationEquipment>(out _));
            Assert.True(product.NewView<ITableView>().TryAddPredefinedFamily<ISimpleLeader>(out _));
            productId = product.ProductId;
        });

        using var connection = _repository.ReadConnection(true);
        Assert.True(connection.TryGetProduct(productId, out var read));
        // The initializers' values: a level named "Level" and an absolute roughness of 1 mm.
        Assert.Equal("Level", read.GetPredefinedFamilyOrThrow<ILevel>().Facade().LevelName);
        Assert.Equal(Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(1)),
            read.GetPredefinedFamilyOrThrow<Galmeria.ModelsRepository.VentilationData.ILinearVentilationEquipment>().Facade().AbsoluteRoughness);
        // The only view is the table view the leader was added to.
        var view = Assert.Single(read.ModelViewsRead);
        Assert.True(view.TryGetPredefinedFamily<ISimpleLeader>(out var leaderFamily));
        var leader = leaderFamily.Facade();
        Assert.Equal(DefaultLeaderParameters.TextHeight, leader.TextHeight);
        Assert.Equal(DefaultLeaderParameters.IndentAroundText, leader.IndentAroundText);
        Assert.True(leader.HasExtensionLine);
        Assert.True(leader.HasDividingLine);
        Assert.Equal(LeaderPositionBindingKind.ExtensionLineOnly, leader.PositionBindingKind);
    }

    [Fact]
    public void TableAndSpecificationViewsAreCreatedAndReadBack()
    {
        ViewId tableId = default, specificationId = default;
        Execute(access =>
        {
            var product = access.NewProduct();
            tableId = product.NewView<ITableView>().Id;
            specificationId = product.NewView<ISpecificationView>().Id;
        });

        using var connection = _repository.ReadConnection(true);
        Assert.True(connection.TryGetProductView<IReadOnlyTableView>(tableId, out var table));
        // The table view is resolved to its implementation type.
        Assert.IsType<Galmeria.ViewDocuments.Implementation.TableView>(table);
        Assert.True(connection.TryGetProductView<IReadOnlySpecificationView>(specificationId, out var specification));
        Assert.Equal(specificationId, specification.Id);
        // A specification view is not returned when a table view is asked for.
        Assert.False(connection.TryGetProductView<IReadOnlyTableView>(specificationId, out _));
    }

    // A pipe placed at (1, 2, 3) with its connection point, placed in an assembly that is itself placed
    // at (10, 0, 0) in a building.
    private (ModelId Assembly, ModelId Building, ProductInstanceId PipeInAssembly) CreatePlacedPipe()
    {
        ModelId assemblyId = default, buildingId = default;
        Execute(access =>
        {
            var pipe = access.NewProduct();
            Assert.True(pipe.TryAddPredefinedFamily<ISpaceGraphicModel>(out var model));
            model.EditableFacade().SetProperty(f => f.Transformation, Translation(1, 2, 3));
            Assert.True(pipe.TryAddPredefinedFamily<ISpaceConnectionPoint>(out var point));
            point.EditableFacade().SetProperty(f => f.Width, Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(200)));

            var assembly = access.NewProduct();
            Assert.True(assembly.TryAddPredefinedFamily<ISpaceGraphicModel>(out var assemblyModel));
            assemblyModel.EditableFacade().SetProperty(f => f.Transformation, Translation(10, 0, 0));
            assembly.NewProductInstance(pipe);

            var building = access.NewProduct();
            building.NewProductInstance(assembly);
            assemblyId = assembly.ProductId;
            buildingId = building.ProductId;
        });

        using var connection = _repository.ReadConnection(true);
        Assert.True(connection.TryGetProduct(assemblyId, out var read));
        // Read back after the commit; Assert.Single requires the assembly to hold exactly one
        // nested instance, the pipe.
        return (assemblyId, buildingId, Assert.Single(read.NestedInstances).Id);
    }

    [Fact]
    public void ConnectionPointsOfProductsAreFoundWhereTheirInstancesStandInSpace()
    {
        var (assemblyId, buildingId, _) = CreatePlacedPipe();
        var provider = ContainerTests.Resolve<IConcurrentConnectionPointInstanceFromRepositoryProvider>(_project);

        using var connection = _repository.ReadConnection(true);
        Assert.True(connection.TryGetProduct(assemblyId, out var assembly));
        // At the assembly's level the point stands at the pipe's own placement (1, 2, 3); the
        // assembly's own (10, 0, 0) is not applied.
        var point = Assert.Single(provider.GetConnectionPointsOfProduct(connection, assembly));
        Assert.Equal(Translation(1, 2, 3), point.Matrix);
        Assert.Equal(ValueObjectsAccess.Meter.FromMillimeter(200), point.Parameters.Width.Meter);

        // One level up the pipe's placement is taken into the assembly's.
        Assert.True(connection.TryGetProduct(buildingId, out var building));
        var inBuilding = Assert.Single(provider.GetConnectionPointsOfProduct(connection, building));
        // From the building, (1, 2, 3) plus the assembly's (10, 0, 0) gives (11, 2, 3).
        Assert.Equal(Translation(11, 2, 3), inBuilding.Matrix);
        // The only point is 200 mm wide, so no point matches a width over 1 m.
        Assert.False(provider.TryGetConnectionPointOfProductByPredicate(connection, building, (parameters, _) => parameters.Width.Meter > ValueObjectsAccess.Meter.FromMeter(1), out _));
    }

    [Fact]
    public void LeaderBoundToAnInstanceKeepsItsPlaceAndFollowsTheInstanceThrough086()
    {
        var (assemblyId, _, pipeId) = CreatePlacedPipe();
        var transformer = ContainerTests.Resolve<IConcurrentLeaderTransformer>(_project);
        // Two plan positions, (5, 5) and (1, 2), and a leader height of 3 m.
        var global = new LeaderPositionParameters(
            new Position2D(ValueObjectsAccess.Meter.FromMeter(5), ValueObjectsAccess.Meter.FromMeter(5)),
            new Position2D(ValueObjectsAccess.Meter.FromMeter(1), ValueObjectsAccess.Meter.FromMeter(2)),
            ValueObjectsAccess.Meter.FromMeter(3));
        FamilyId leaderId = default;

        Execute(access =>
        {
            Assert.True(access.GetProduct(assemblyId).NewView<ITableView>().TryAddPredefinedFamily<ISimpleLeader>(out var leader));
            // Binds the whole leader to the pipe instance inside the assembly.
            transformer.BindLeaderPositionToProductInstance(access.ReadAccess, leader.AsPredefined(), LeaderPositionBindingKind.WholeLeader, pipeId, in global);
            leaderId = leader.Id;

            // Stored in the instance's coordinates: the extension line ends at the instance's origin.
            Assert.Equal(Position2D.Zero, leader.Facade().ExtensionLinePosition);
            Assert.Equal(global, transformer.GetGlobalPositionsWithDependencies(access.ReadAccess, leader.Facade(), out var dependencies));
            // The pipe instance's space model is among the dependencies, so moving it affects the
            // leader.
            Assert.Contains(access.GetProductInstance(pipeId).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id, dependencies);

            // Unbound positions alone move with the model: a whole-bound leader stays with its instance.
            transformer.TransformUnboundPositions(leader.AsPredefined(), Translation(0, 0, 7));
            Assert.Equal(global, transformer.GetGlobalPositionsWithDependencies(access.ReadAccess, leader.Facade(), out _));

            // Unbound again, the leader keeps its global place, and now the model shift moves it.
            transformer.SetPositionBindingKind(access.ReadAccess, leader.AsPredefined(), LeaderPositionBindingKind.None);
            transformer.TransformUnboundPositions(leader.AsPredefined(), Translation(0, 0, 7));
            // Unbound, the 7 m shift along Z raises the height from 3 m to 10 m and leaves the
            // plan positions as they were.
            Assert.Equal(global with { LeaderPositionHeight = ValueObjectsAccess.Meter.FromMeter(10) },
                transformer.GetGlobalPositionsWithDependencies(access.ReadAccess, leader.Facade(), out _));
        });
    }

    // A part placed in two assemblies that both stand in one building is found twice in the building and
    // twice in the site that holds the building.
    [Fact]
    public void InstanceIdsInAllContextsFollowEveryPathThroughAProductNestedTwice()
    {
        ProductInstanceId pipeInPart = default;
        Execute(access =>
        {
            var part = access.NewProduct();
            pipeInPart = part.NewProductInstance(access.NewProduct()).Id;
            var (left, right, building) = (access.NewProduct(), access.NewProduct(), access.NewProduct());
            left.NewProductInstance(part);
            right.NewProductInstance(part);
            building.NewProductInstance(left);
            building.NewProductInstance(right);
            access.NewProduct().NewProductInstance(building);
        });

        var provider = ContainerTests.Resolve<IConcurrentBackwardReferenceProvider>(_project);
        using var connection = _repository.ReadConnection(true);
        // One context in the part, two through the left and right assemblies, two in the building
        // and two in the site that holds it: 1 + 2 + 2 + 2 = 7.
        Assert.Equal(7, provider.GetInstanceIdsInAllContexts([pipeInPart], connection).Count);
    }

    // A part placed in a deprecated assembly has that one context; the walk ends there without a throw.
    [Fact]
    public void AllContextsOfAProductPlacedInADeprecatedProductEndAtIt()
    {
        ModelId partId = default;
        Execute(access =>
        {
            var (part, assembly) = (access.NewProduct(), access.NewProduct());
            assembly.NewProductInstance(part);
            // Marks the assembly as deprecated.
            Assert.True(assembly.TryAddPredefinedFamily<IDeprecatedObject>(out _));
            partId = part.ProductId;
        });

        var provider = ContainerTests.Resolve<IConcurrentBackwardReferenceProvider>(_project);
        using var connection = _repository.ReadConnection(true);
        Assert.True(connection.TryGetProduct(partId, out var read));
        // The only context is the deprecated assembly.
        Assert.Single(provider.GetAllContextsOfProduct(read, connection, ObjectAccessStrategy.Any));
    }

    // 037's transformer places the assembly's instance in the building apart from the assembly's own
    // placement (10, 0, 0); cleared, the instance stands where the assembly stands again.
    [Fact]
    public void TransformerPlacesAnInstanceApartFromItsProductUntilCleared()
    {
        var (assemblyId, buildingId, _) = CreatePlacedPipe();
        var transformer = ContainerTests.Resolve<IConcurrentProductInstanceTransformer>(_project);
        ProductInstanceId instanceId = default;
        Execute(access =>
        {
            var instance = Assert.Single(access.GetProduct(buildingId).NestedInstances);
            instanceId = instance.Id;
            // The instance in the building is given (0, 5, 0) of its own.
            transformer.SetTransformationMatrix(instance, Translation(0, 5, 0));
            Assert.Equal(Translation(0, 5, 0), transformer.GetTransformationMatrix(instance.AsReadOnly()));
            // Translating that by (1, 0, 0) gives (1, 5, 0).
            transformer.TransformBy(instance, Translation(1, 0, 0));
        });

        // Opens a new connection on each call, so it sees what has been committed so far.
        TransformationMatrix Read()
        {
            using var connection = _repository.ReadConnection(true);
            Assert.True(connection.TryGetProductInstance(instanceId, out var read));
            return transformer.GetTransformationMatrix(read);
        }
        Assert.Equal(Translation(1, 5, 0), Read());
        Execute(access =>
        {
            // The assembly's own placement is still (10, 0, 0); only its instance was moved.
            Assert.Equal(Translation(10, 0, 0), access.GetProduct(assemblyId).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation);
            transformer.ClearTransformationMatrix(access.GetProductInstance(instanceId));
        });
        // Cleared, the instance takes the assembly's placement again.
        Assert.Equal(Translation(10, 0, 0), Read());
    }

    // An instance whose product has no model in space stands where its owner stands and takes no placement.
    [Fact]
    public void TransformerRefusesAnInstanceWhoseProductHasNoModelInSpace()
    {
        var transformer = ContainerTests.Resolve<IConcurrentProductInstanceTransformer>(_project);
        Execute(access =>
        {
            // The inner product has no families, so it has no space model.
            var instance = access.NewProduct().NewProductInstance(access.NewProduct());
            Assert.Throws<InvalidOperationException>(() => transformer.SetTransformationMatrix(instance, Translation(0, 5, 0)));
            // The refused instance keeps the identity matrix.
            Assert.Equal(TransformationMatrix.Identity, transformer.GetTransformationMatrix(instance.AsReadOnly()));
        });
    }

    // 039's object factory makes a product from a sample root object in a new model; the clone comparers
    // the start registers tell it from another product.
    [Fact]
    public void ProductClonedFromASampleIsTakenForItsSourceByTheCloneComparer()
    {
        var (assemblyId, _, _) = CreatePlacedPipe();
        ModelId cloneId = default, otherId = default;
        Execute(access =>
        {
            // A new product made from the assembly as its sample.
            cloneId = access.NewProduct(access.GetProduct(assemblyId).AsReadOnly()).ProductId;
            otherId = access.NewProduct().ProductId;
        });

        // Comparers come from a new child of the root lifetime; the one for IReadOnlyProduct is
        // selected.
        var comparers = ContainerTests.Resolve<IReadOnlyList<Galmeria.ModelsRepository.CloneComparer.IConcurrentObjectCloneComparer>>(_root.CreateLifetime());
        var productComparer = Assert.Single(comparers, c => c.ObjectType == typeof(IReadOnlyProduct));
        using var connection = _repository.ReadConnection(true);
        Assert.True(connection.TryGetProduct(assemblyId, out var source));
        Assert.True(connection.TryGetProduct(cloneId, out var clone));
        Assert.True(connection.TryGetProduct(otherId, out var other));
        // The clone has its own id, yet the comparer matches it with its source and not with a
        // blank product.
        Assert.NotEqual(assemblyId, cloneId);
        Assert.True(productComparer.CompareObjects(source, clone));
        Assert.False(productComparer.CompareObjects(source, other));
    }

    // 078's engine clones a building into a second project's repository with the assembly and pipe its
    // instances reference; 037's comparer takes each clone for its source.
    [Fact]
    public void ClonerCopiesAProductWithTheProductsItReferencesIntoAnotherRepository()
    {
        var (_, buildingId, _) = CreatePlacedPipe();
        _second = OpenProject(_secondFolder);
        var destination = ContainerTests.Resolve<IConcurrentRepository>(_second);
        var cloner = ContainerTests.Resolve<ICloner>(_second);
        using var source = _repository.ReadConnection(true);
        Assert.True(source.TryGetProduct(buildingId, out var building));
        ICloneMap map = null!;
        // With false the clone keeps the source id, so it is looked up under the building's id.
        Assert.True(destination.TryExecuteTransaction(access => map = cloner.RestoreOrCloneModel(access.GetCloningRepositoryAccess(), building, false), Transaction));

        var comparer = Assert.Single(ContainerTests.Resolve<IReadOnlyList<IConcurrentObjectCloneComparer>>(_second), c => c.ObjectType == typeof(IReadOnlyProduct));
        using var clones = destination.ReadConnection(true);
        Assert.True(clones.TryGetProduct(buildingId, out var buildingClone));
        Assert.True(comparer.CompareObjects(building, buildingClone));
        var assembly = Assert.Single(building.NestedInstances).Product;
        var assemblyClone = Assert.Single(buildingClone.NestedInstances).Product;
        Assert.True(comparer.CompareObjects(assembly, assemblyClone));
        // The assembly was cloned, not found already in the destination.
        Assert.True(map.TryGetClonePair(assembly, out var pair) && pair.WasCloned);
        var pipeClone = Assert.Single(assemblyClone.NestedInstances).Product;
        // The pipe keeps its (1, 2, 3) placement in the copy.
        Assert.Equal(Translation(1, 2, 3), pipeClone.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation);
        // Building, assembly and pipe: three products.
        Assert.Equal(3, clones.GetProducts().Count);
    }

    // A referenced product the destination already holds is translated, not cloned twice; forced new ids
    // put the clone in a new model.
    [Fact]
    public void ClonerTranslatesAReferencedProductAlreadyThereAndForcesANewId()
    {
        var (assemblyId, _, _) = CreatePlacedPipe();
        _second = OpenProject(_secondFolder);
        var destination = ContainerTests.Resolve<IConcurrentRepository>(_second);
        var cloner = ContainerTests.Resolve<ICloner>(_second);
        using var source = _repository.ReadConnection(true);
        Assert.True(source.TryGetProduct(assemblyId, out var assembly));
        var pipe = Assert.Single(assembly.NestedInstances).Product;
        ModelId copyId = default;
        Assert.True(destination.TryExecuteTransaction(access =>
        {
            // The pipe is put into the destination first.
            cloner.RestoreOrCloneModel(access.GetCloningRepositoryAccess(), pipe, false);
            // With true the assembly's copy gets a new id.
            var map = cloner.RestoreOrCloneModel(access.GetCloningRepositoryAccess(), assembly, true);
            Assert.True(map.TryGetClonePair(pipe, out var pair));
            // The pipe was already in the destination, so it is paired with the existing product,
            // not cloned.
            Assert.False(pair.WasCloned);
            copyId = map.GetClone<IProduct>(assembly).ProductId;
        }, Transaction));

        using var clones = destination.ReadConnection(true);
        Assert.NotEqual(assemblyId, copyId);
        // Only the pipe and the assembly's copy, so the pipe is not duplicated.
        Assert.Equal(2, clones.GetProducts().Count);
        Assert.True(clones.TryGetProduct(copyId, out var copy));
        // The copy's instance points at the pipe under its original product id.
        Assert.Equal(pipe.ProductId, Assert.Single(copy.NestedInstances).Product.ProductId);
    }
}
