namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// Read side of a repository connection as the cloning sees it.
/// </summary>
public interface ICloningRepositoryReadAccess
{
}
