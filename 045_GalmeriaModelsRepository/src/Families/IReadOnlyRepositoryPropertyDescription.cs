namespace Galmeria.ModelsRepository.Families
{
    using Objects;
    using ObjectsProperties;

    /// <summary>
    /// Read-only view of a property description stored as a repository object.
    /// </summary>
    public interface IReadOnlyRepositoryPropertyDescription : IPropertyDescription, IReadOnlyRepositoryObject
    {
    }
}
