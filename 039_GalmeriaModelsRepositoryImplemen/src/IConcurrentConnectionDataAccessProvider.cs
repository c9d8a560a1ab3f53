using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// Creates the data access of one connection to a repository's data provider; a connection without a
/// write access only reads.
/// </summary>
public interface IConcurrentConnectionDataAccessProvider
{
    IRepositoryConnectionDataAccess Create(IRepositoryDataProvider dataProvider, IDataProviderWriteAccess? writeAccess, bool enableCaching);
}
