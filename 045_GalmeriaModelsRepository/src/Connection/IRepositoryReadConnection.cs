namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// Read-only connection to the repository; dispose it once finished.
/// </summary>
public interface IRepositoryReadConnection : IRepositoryReadAccess, IDisposable
{
}
