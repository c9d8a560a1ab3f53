using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// Creates the data access of one connection to a repository's data provider.
/// </summary>
public interface IConcurrentConnectionDataAccessProvider
{
    IRepositoryConnectionDataAccess Create(IRepositoryDataProvider dataProvider, IDataProviderReadAccess readAccess, IDataProviderWriteAccess? writeAccess, bool enableCaching);
}
