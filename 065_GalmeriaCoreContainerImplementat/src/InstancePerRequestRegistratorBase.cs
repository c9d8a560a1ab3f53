/*
 * Turns each provided type marked InstancePerRequestAttribute whose lifetime tag is assignable to
 * TLifetimeTag into a per-request registration tied to that tag. Generic types get
 * GenericPerRequestRegistration and other types get PerRequestRegistration. Both are closed over
 * the attribute's tag and constructed from the component type alone.
 */
using System.Reflection;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The base registrator of custom interfaces decorated with <see cref="InstancePerRequestAttribute"/>.
    /// </summary>
    internal class InstancePerRequestRegistratorBase
    {
        protected IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations<TLifetimeTag>(IGalmeriaTypesProvider typesProvider)
            where TLifetimeTag : ILifetimeTag
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            var results = new List<IRegistration<TLifetimeTag>>();

            foreach (var type in typesProvider.Types)
            {
                var attribute = type.GetCustomAttribute<InstancePerRequestAttribute>();

                if (attribute is not null)
                {
                    var lifetimeTag = attribute.LifetimeTag;

                    // A type whose tag falls outside the requested family is skipped here. The
                    // registrator for the other family may pick it up.
                    if (typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
                    {
                        Type registrationType = type.IsGenericType
                            ? typeof(GenericPerRequestRegistration<>).MakeGenericType(lifetimeTag)
                            : typeof(PerRequestRegistration<>).MakeGenericType(lifetimeTag);

                        var registration = (IRegistration<TLifetimeTag>)Activator.CreateInstance(registrationType, type)!;
                        Guard.ThrowIf.Variable.IsNull(registration, nameof(registration));
                        results.Add(registration);
                    }
                }
            }

            return results;
        }
    }
}
