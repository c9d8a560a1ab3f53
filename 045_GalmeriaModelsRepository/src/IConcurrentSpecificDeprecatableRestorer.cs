namespace Galmeria.ModelsRepository
{
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.Objects;

    /// <summary>
    /// Restores deprecated objects of one kind; CanWorkWith tells which.
    /// </summary>
    public interface IConcurrentSpecificDeprecatableRestorer
    {
        bool CanWorkWith(IDeprecatable deprecatable);

        void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable);
    }
}
