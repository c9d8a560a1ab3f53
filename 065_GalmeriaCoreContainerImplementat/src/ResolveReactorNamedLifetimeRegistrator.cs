/*
 * Marked CustomRegistratorAttribute, so CustomRegistratorCollector finds it for the named family.
 * It turns types marked ResolveReactorAttribute whose tag fits INamedLifetimeTag into
 * registrations through the shared base method.
 */
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The registrator of custom auxiliary interfaces ending with <see cref="INamedLifetimeTag"/>.
    /// </summary>
    [CustomRegistrator]
    internal sealed class ResolveReactorNamedLifetimeRegistrator
        : ResolveReactorRegistratorBase, ICustomRegistrator<INamedLifetimeTag>
    {
        public IReadOnlyList<IRegistration<INamedLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            return GetRegistrations<INamedLifetimeTag>(typesProvider);
        }
    }
}
