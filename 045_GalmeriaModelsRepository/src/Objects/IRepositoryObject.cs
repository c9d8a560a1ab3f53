/*
 * Base contract for every repository object: only an InstanceId.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using DataProvider;

    public interface IRepositoryObject
    {
        InstanceId Id { get; }
    }
}
