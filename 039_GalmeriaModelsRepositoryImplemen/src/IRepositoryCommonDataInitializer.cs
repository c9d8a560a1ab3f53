using Galmeria.ModelsRepository.Connection;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// Fills the common (transient) data that every repository shares.
/// </summary>
public interface IRepositoryCommonDataInitializer
{
    void Initialize(IRepositoryConnectionDataAccess access);
}
