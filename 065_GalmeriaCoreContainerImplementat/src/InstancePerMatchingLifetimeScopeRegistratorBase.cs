/*
 * Turns each provided type marked InstancePerMatchingLifetimeScopeAttribute into a registration
 * bound to the attribute's lifetime tag. Only types whose tag is assignable to the requested
 * TLifetimeTag are kept. Generic types get a GenericSingletonRegistration closed over the tag.
 * Other types get a SingletonRegistration whose flag depends on which tag family was requested.
 */
using System.Reflection;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The base registrator of custom interfaces decorated with <see cref="InstancePerMatchingLifetimeScopeAttribute"/>.
    /// </summary>
    internal abstract class InstancePerMatchingLifetimeScopeRegistratorBase
    {
        protected IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations<TLifetimeTag>(IGalmeriaTypesProvider typesProvider)
            where TLifetimeTag : ILifetimeTag
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            var results = new List<IRegistration<TLifetimeTag>>();

            foreach (var type in typesProvider.Types)
            {
                var attribute = type.GetCustomAttribute<InstancePerMatchingLifetimeScopeAttribute>();

                if (attribute is not null)
                {
                    Type lifetimeTag = attribute.LifetimeTag;

                    if (typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
                    {
                        IRegistration<TLifetimeTag> registration;

                        if (type.IsGenericType)
                        {
                            // The registration is built by reflection because the tag is known
                            // only at run time from the attribute. MakeGenericType throws if the
                            // tag breaks the registration's type constraint. CreateInstance throws
                            // if no constructor matches the arguments.
                            registration = (IRegistration<TLifetimeTag>)Activator.CreateInstance(
                                typeof(GenericSingletonRegistration<>).MakeGenericType(lifetimeTag), type)!;
                        }
                        else
                        {
                            Type registrationType = typeof(SingletonRegistration<>).MakeGenericType(lifetimeTag);
                            // Example: the isolated registrator requests IIsolatedLifetimeTag and
                            // passes false. The named registrator requests INamedLifetimeTag and
                            // passes true, as long as that tag does not derive from
                            // IIsolatedLifetimeTag.
                            bool singleton = !typeof(IIsolatedLifetimeTag).IsAssignableFrom(typeof(TLifetimeTag));
                            registration = (IRegistration<TLifetimeTag>)Activator.CreateInstance(registrationType, type, singleton)!;
                        }

                        Guard.ThrowIf.Variable.IsNull(registration, nameof(registration));

                        results.Add(registration);
                    }
                }
            }

            return results;
        }
    }
}
