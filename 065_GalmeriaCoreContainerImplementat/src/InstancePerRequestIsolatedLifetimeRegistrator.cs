/*
 * Marked CustomRegistratorAttribute, so CustomRegistratorCollector finds it for the isolated
 * family. It turns types marked InstancePerRequestAttribute whose tag fits IIsolatedLifetimeTag
 * into per-request registrations through the shared base method.
 */
using Galmeria.Container;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The registrator of custom auxiliary interfaces decorated with <see cref="InstancePerRequestAttribute"/>.
    /// </summary>
    [CustomRegistrator]
    internal sealed class InstancePerRequestIsolatedLifetimeRegistrator
        : InstancePerRequestRegistratorBase, ICustomRegistrator<IIsolatedLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IIsolatedLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
            return GetRegistrations<IIsolatedLifetimeTag>(typesProvider);
        }
    }
}
