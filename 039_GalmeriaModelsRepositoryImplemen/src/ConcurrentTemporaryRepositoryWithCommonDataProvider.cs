/*
 * Defers building the common-data provider until DataProvider is first read. It then creates the
 * provider in a fresh folder under the system temp path, with no external sources, and runs each
 * initializer against one write-enabled, caching data access. All of their changes are committed
 * together. Dispose tears down the provider only if it was ever built, then removes the folder and
 * everything in it.
 */
using Galmeria.Container;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// A data provider in a temporary folder that holds only the common data: on its first use every
/// <see cref="IRepositoryCommonDataInitializer"/> writes its objects in one transaction. Each repository
/// opened afterwards replays that data as an external repository. The folder is deleted with it.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTemporaryRepositoryWithCommonDataProvider : IConcurrentTemporaryRepositoryWithCommonDataProvider, IDisposable
{
    private readonly Lazy<IIsolatedLifetimeWrapper<IRepositoryDataProvider>> _dataProvider;
    /// <summary>
    /// The GUID in "N" format (32 hex digits, no hyphens) gives each instance its own folder, so
    /// separate instances do not collide.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "galmeria-common-" + Guid.NewGuid().ToString("N"));

    public ConcurrentTemporaryRepositoryWithCommonDataProvider(
        ILifetime lifetime,
        IConcurrentRepositoryDataProviderCreator dataProviderCreator,
        IConcurrentConnectionDataAccessProvider connectionDataAccessProvider,
        IReadOnlyList<IRepositoryCommonDataInitializer> initializers)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(dataProviderCreator);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccessProvider);
        Guard.ThrowIf.Argument.IsNull(initializers);

        // Lazy's default thread-safe mode runs this factory once, even when several callers read
        // it first at the same time. If the factory throws, Lazy caches the exception and rethrows
        // it on later reads.
        _dataProvider = new Lazy<IIsolatedLifetimeWrapper<IRepositoryDataProvider>>(() =>
        {
            var configuration = new ProjectConfiguration(false, _folder, "common");
            var wrapper = dataProviderCreator.Create(configuration.ProjectLocation, configuration, Array.Empty<IExternalRepositoryDataProvider>());
            var writeAccess = wrapper.Value.GetWriteAccess();
            var access = connectionDataAccessProvider.Create(wrapper.Value, writeAccess, true);

            foreach (var initializer in initializers)
                initializer.Initialize(access);

            // A single commit after all initializers puts their objects into one transaction; an
            // exception from any initializer skips the commit entirely.
            writeAccess.CommitTransaction(new TransactionInfo(TransactionDescription.Default, TransactionMode.Default));
            return wrapper;
        });
    }

    public IRepositoryDataProvider DataProvider => _dataProvider.Value.Value;

    public void Dispose()
    {
        // Checking IsValueCreated avoids building and initializing the provider only to dispose
        // it.
        if (_dataProvider.IsValueCreated)
            _dataProvider.Value.Dispose();

        if (Directory.Exists(_folder))
            Directory.Delete(_folder, true);
    }
}
