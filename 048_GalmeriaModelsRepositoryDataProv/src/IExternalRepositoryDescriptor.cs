namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Describes the access to an external repository (read or write).
/// </summary>
public interface IExternalRepositoryDescriptor
{
}
