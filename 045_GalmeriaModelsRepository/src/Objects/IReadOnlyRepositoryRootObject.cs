namespace Galmeria.ModelsRepository.Objects
{
    /// <summary>
    /// Read-only view of the root object of one model.
    /// </summary>
    public interface IReadOnlyRepositoryRootObject : IReadOnlyRepositoryObject, IRepositoryRootObject
    {
    }
}
