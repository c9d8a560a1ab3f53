/*
 * A repository object that also hands out a read-only reflection view.
 */
namespace Galmeria.ModelsRepository.Objects
{
    public interface IReadOnlyRepositoryObject : IRepositoryObject
    {
        IReadOnlyRepositoryObjectReflection GetObjectReflection();
    }
}
