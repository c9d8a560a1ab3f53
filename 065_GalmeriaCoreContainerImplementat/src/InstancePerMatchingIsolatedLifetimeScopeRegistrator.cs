/*
 * Marked CustomRegistratorAttribute, so CustomRegistratorCollector finds it when collecting for
 * the isolated family. It registers types marked InstancePerMatchingLifetimeScopeAttribute by
 * running the shared base method with IIsolatedLifetimeTag, which passes false as the singleton
 * flag.
 */
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The registrator of custom auxiliary interfaces ending with <see cref="IIsolatedLifetimeTag"/>.
    /// </summary>
    [CustomRegistrator]
    internal sealed class InstancePerMatchingIsolatedLifetimeScopeRegistrator
        : InstancePerMatchingLifetimeScopeRegistratorBase, ICustomRegistrator<IIsolatedLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IIsolatedLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            return GetRegistrations<IIsolatedLifetimeTag>(typesProvider);
        }
    }
}
