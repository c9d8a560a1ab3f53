/*
 * Stateless IExternalRepositoryDescriptor: it holds no data, so only its type tells it apart.
 */
namespace Galmeria.ModelsRepository.DataProvider;

public sealed class ExternalReadAccessRepositoryDescriptor : IExternalRepositoryDescriptor
{
    public ExternalReadAccessRepositoryDescriptor()
    {
    }
}
