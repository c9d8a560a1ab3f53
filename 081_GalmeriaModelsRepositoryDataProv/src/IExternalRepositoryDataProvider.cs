/*
 * Exposes a single IRepositoryDataProvider through one read-only property.
 */
namespace Galmeria.ModelsRepository.DataProviderAccess
{
    public interface IExternalRepositoryDataProvider
    {
        IRepositoryDataProvider DataProvider { get; }
    }
}
