namespace Galmeria.ModelsRepository.Objects
{
    using DataProvider;

    /// <summary>
    /// A repository object whose fields are described by TObjectData (the implementation type of a data descriptor).
    /// </summary>
    public interface IRepositoryObject<out TObjectData> : IRepositoryObject
        where TObjectData : class, IDataFields, new()
    {
    }
}
