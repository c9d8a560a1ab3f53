namespace Galmeria.ModelsRepository.Objects
{
    /// <summary>
    /// The root object of one model of the repository.
    /// </summary>
    public interface IRepositoryRootObject : IRepositoryObject
    {
    }
}
