/*
 * Gathers the registrations that custom registrators produce for one lifetime tag family. Each
 * provided type marked CustomRegistratorAttribute must implement ICustomRegistrator<> exactly
 * once. When that interface's tag argument is assignable to TLifetimeTag, the type is instantiated
 * and its registrations are appended, in type order.
 */
using System.Reflection;
using Galmeria.Container;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// Collector of custom registrators.
    /// </summary>
    internal static class CustomRegistratorCollector
    {
        internal static IReadOnlyList<IRegistration<TLifetimeTag>> Collect<TLifetimeTag>(IGalmeriaTypesProvider typesProvider)
            where TLifetimeTag : ILifetimeTag
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            var results = new List<IRegistration<TLifetimeTag>>();

            foreach (var type in typesProvider.TypesWithAttribute<CustomRegistratorAttribute>())
            {
                var registratorInterfaces = type.GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICustomRegistrator<>))
                    .ToList();

                // A marked type with zero implementations throws, as does one with two or more.
                if (registratorInterfaces.Count != 1)
                {
                    throw new InvalidOperationException($"You must not implemnt more than once interface {typeof(ICustomRegistrator<>)}.");
                }

                Type registratorInterface = registratorInterfaces[0];
                Guard.ThrowIf.Variable.IsNull(registratorInterface, nameof(registratorInterface));

                // get injection type of the registrator example: type implements ICustomRegistrator<IApplicationLifetimeTag>, then injection type = IApplicationLifetimeTag
                Type registratorInjectionType = registratorInterface.GetGenericArguments()[0];

                // Example: collecting for INamedLifetimeTag accepts a registrator of
                // ICustomRegistrator<INamedLifetimeTag> and skips one for IIsolatedLifetimeTag,
                // unless that tag derives from INamedLifetimeTag.
                if (typeof(TLifetimeTag).IsAssignableFrom(registratorInjectionType))
                {
                    // A fresh registrator is created on each call through its parameterless
                    // constructor, and it receives the same types provider.
                    var registrator = (ICustomRegistrator<TLifetimeTag>)Activator.CreateInstance(type);
                    Guard.ThrowIf.Variable.IsNull(registrator, nameof(registrator));

                    results.AddRange(registrator.GetRegistrations(typesProvider));
                }
            }

            return results;
        }
    }
}
