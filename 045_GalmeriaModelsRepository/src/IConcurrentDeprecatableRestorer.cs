namespace Galmeria.ModelsRepository
{
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.Objects;

    /// <summary>
    /// Makes a deprecated object available again.
    /// </summary>
    public interface IConcurrentDeprecatableRestorer
    {
        void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable);
    }
}
