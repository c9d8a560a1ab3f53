/*
 * Builds a repository object from a connection, a data descriptor and an instance id.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using Connection;
    using DataProvider;

    public interface IConcurrentModelObjectCreator
    {
        IRepositoryObject NewModelObject(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id);
    }
}
