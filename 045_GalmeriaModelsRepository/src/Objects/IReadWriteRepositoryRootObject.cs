/*
 * Writable root object; its AsReadOnly hides the base one to return the root-typed read-only view.
 */
namespace Galmeria.ModelsRepository.Objects
{
    public interface IReadWriteRepositoryRootObject : IReadWriteRepositoryObject, IRepositoryRootObject
    {
        new IReadOnlyRepositoryRootObject AsReadOnly();
    }
}
