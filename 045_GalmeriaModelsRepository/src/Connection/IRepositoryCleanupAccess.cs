namespace Galmeria.ModelsRepository.Connection;
/// <summary>
/// Lets a transaction tidy the data it has changed before it is committed.
/// </summary>
public interface IRepositoryCleanupAccess
{
  void Cleanup();
}
