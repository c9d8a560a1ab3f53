using Galmeria.Container;

namespace Galmeria.Core.Container
{
    /// <summary>
    ///     Provides registrations based on <see cref="IGalmeriaTypesProvider"/>
    /// </summary>
    public interface ICustomRegistrator<out TLifetimeTag> where TLifetimeTag : ILifetimeTag
    {
        /// <summary>
        /// Registrations are built from the scanned types and bound to TLifetimeTag.
        /// </summary>
        IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider);
    }
}
