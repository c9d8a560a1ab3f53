using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// Receives the changes of a repository's data provider (model state, version control, local changes).
/// </summary>
public interface IModelChangesProcessor : IDataProviderChangeReactor
{
}
