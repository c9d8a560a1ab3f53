/*
 * Checks the rules that products, product instances and families keep, in new projects made with
 * the shared OpenProject and CreatePipe helpers. One test covers how an instance sees the placed
 * product's families under its own context. The other covers adding, removing and re-adding
 * families and instances, each of which succeeds only while the target is absent or present. Each
 * test disposes its project lifetime at the end.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.Platform.Tests.Repository;

// The repository objects' own rules (084), through the repository that RepositoryTests opens.
public sealed partial class RepositoryTests
{
    [Fact]
    public async Task InstanceSeesThePlacedProductsFamiliesInItsOwnContext()
    {
        var (project, repository) = OpenProject(openExisting: false);
        var pipeId = CreatePipe(repository);
        // Set inside the transaction's lambda and read once the transaction has returned
        // successfully.
        ModelId assemblyId = default;

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var assembly = access.NewProduct();
            assembly.NewProductInstance(access.GetProduct(pipeId));
            assemblyId = assembly.ProductId;
        }, Transaction));

        using (var connection = repository.ReadConnection(true))
        {
            Assert.True(connection.TryGetProduct(assemblyId, out var assembly));
            // The assembly holds just the one instance placed above, and that instance points back
            // to the pipe.
            var instance = Assert.Single(assembly.NestedInstances);
            Assert.Equal(pipeId, instance.Product.ProductId);

            // The instance's family is the placed product's family seen with the instance in its
            // context (instance values are kept under it); the product itself is seen in no context.
            var productName = instance.Product.GetPredefinedFamilyOrThrow<IProductName>();
            var instanceName = instance.GetPredefinedFamilyOrThrow<IProductName>();
            Assert.True(productName.Id.ContextId.IsEmpty());
            Assert.Equal(productName.Id.DataObjectId, instanceName.Id.DataObjectId);
            Assert.Equal(instance.Id.ToContextId(), instanceName.Id.ContextId);
            // The instance sets no name of its own here, so it reads the Pipe set on the product.
            Assert.Equal("Pipe", instanceName.Facade().Name);
        }

        await project.DisposeAsync();
    }

    [Fact]
    public async Task ProductKeepsOneFamilyOfASingleFacadeAndRemovesWhatItHolds()
    {
        var (project, repository) = OpenProject(openExisting: false);
        var pipeId = CreatePipe(repository);

        // An Assert that fails inside this lambda throws, and the rollback test shows that such
        // exceptions leave TryExecuteTransaction, so failures still fail the test.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var pipe = access.GetProduct(pipeId);
            // CreatePipe already added the name family, so a second one is refused and only one
            // family with that facade exists.
            Assert.False(pipe.TryAddPredefinedFamily<IProductName>(out _));
            Assert.Single(pipe.Families, family => family.FamilyDescription.FacadeId == pipe.GetPredefinedFamilyOrThrow<IProductName>().FamilyDescription.FacadeId);

            var name = pipe.FirstOrDefaultFamily(pipe.GetPredefinedFamilyOrThrow<IProductName>().FamilyDescription.FacadeId)!.Value;
            Assert.True(pipe.TryRemoveFamily(name));
            // Removing a family, and later an instance, succeeds the first time and then returns
            // false; after the removal the name family can be added again.
            Assert.False(pipe.TryRemoveFamily(name));
            Assert.False(pipe.TryGetPredefinedFamily<IProductName>(out _));
            Assert.True(pipe.TryAddPredefinedFamily<IProductName>(out _));

            var assembly = access.NewProduct();
            var instance = assembly.NewProductInstance(pipe);
            Assert.True(assembly.RemoveProductInstance(instance));
            Assert.False(assembly.RemoveProductInstance(instance));
            Assert.Empty(assembly.NestedInstances);
        }, Transaction));

        await project.DisposeAsync();
    }
}
