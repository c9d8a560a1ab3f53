using Galmeria.ModelsRepository.Connection;

namespace Galmeria.ModelsRepository.Implementation.ObjectsFactory;

/// <summary>
/// Creates repository objects of a connection: new ones in a model (optionally cloned from a sample),
/// new ones linked to a target id, and the object instance for an existing id.
/// </summary>
public interface IObjectFactory
{
    T NewObject<T>(IRepositoryConnectionDataAccess connection, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom)
        where T : class, IRepositoryObject;

    IRepositoryObject CreateObjectInstance(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id);

    T NewObjectWithTargetId<T>(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
        where T : class, IRepositoryObject;
}
