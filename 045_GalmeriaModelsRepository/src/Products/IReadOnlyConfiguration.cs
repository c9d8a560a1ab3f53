using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Read-only view of the configuration of a model.
    /// </summary>
    public interface IReadOnlyConfiguration : IReadOnlyRepositoryRootObject
    {
    }
}
