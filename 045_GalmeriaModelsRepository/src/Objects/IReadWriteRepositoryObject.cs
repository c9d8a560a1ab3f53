/*
 * Writable repository object that can give a read-only view and a writable reflection.
 */
namespace Galmeria.ModelsRepository.Objects
{
    public interface IReadWriteRepositoryObject : IRepositoryObject
    {
        IReadOnlyRepositoryObject AsReadOnly();

        IRepositoryObjectReflection GetObjectReflection();
    }
}
