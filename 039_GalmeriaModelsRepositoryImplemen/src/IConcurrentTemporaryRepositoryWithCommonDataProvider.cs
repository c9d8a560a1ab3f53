using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// A temporary repository that holds only the common data (the data of <see cref="IRepositoryCommonDataInitializer"/>s);
/// each repository opened afterwards takes that data from its provider.
/// </summary>
public interface IConcurrentTemporaryRepositoryWithCommonDataProvider
{
    IRepositoryDataProvider DataProvider { get; }
}
