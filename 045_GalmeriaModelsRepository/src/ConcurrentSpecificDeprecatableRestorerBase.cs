namespace Galmeria.ModelsRepository
{
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.Objects;

    /// <summary>
    /// Adapts the untyped restorer to a typed override for one kind of deprecatable object.
    /// </summary>
    public abstract class ConcurrentSpecificDeprecatableRestorerBase<T> : IConcurrentSpecificDeprecatableRestorer
        where T : class, IDeprecatable
    {
        public bool CanWorkWith(IDeprecatable deprecatable) => deprecatable is T;

        public void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable)
        {
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));
            Guard.ThrowIf.Argument.IsNull(deprecatable, nameof(deprecatable));

            // Throws InvalidCastException for another kind; CanWorkWith tells beforehand.
            Restore(access, (T)deprecatable);
        }

        protected abstract void Restore(ICloningRepositoryAccess access, T deprecatable);
    }
}
