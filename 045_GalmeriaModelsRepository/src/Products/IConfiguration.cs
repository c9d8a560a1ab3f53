using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// The configuration of a model: a root object of its own.
    /// </summary>
    public interface IConfiguration : IReadWriteRepositoryRootObject
    {
    }
}
