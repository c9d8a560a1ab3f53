using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Holds the root's registrations by lifetime tag and registers them into each new scope,
    /// adding resolve handlers for the types resolve reactors wait for and the logging proxies of
    /// intercepted or dispose-guarded components.
    /// </summary>
    internal sealed class Registrator : IRegistrator, IRegistrationsProvider
    {
        private readonly ILookup<Type, IRegistration> _registrations;
        private readonly IReadOnlyList<Type> _resolveReactorTargets;
        private readonly ILookup<Type, ConstructorInfo> _proxies;

        public Registrator(IReadOnlyList<IRegistration> registrations, ILookup<Type, ConstructorInfo> proxies)
        {
            ThrowIf.Argument.IsNull(registrations, nameof(registrations));
            ThrowIf.Argument.IsNull(proxies, nameof(proxies));

            _registrations = registrations.ToLookup(r => r.LifetimeTag);
            _proxies = proxies;
            // IResolveReactor<T> registered anywhere makes every component assignable to T
            // announce its resolving.
            _resolveReactorTargets = registrations
                .SelectMany(r => r.ComponentType.GetInterfaces())
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IResolveReactor<>))
                .Select(i => i.GetGenericArguments()[0])
                .Distinct()
                .ToList();
        }

        public IReadOnlyList<IRegistration> GetRegistrations<TLifetimeTag>() where TLifetimeTag : ILifetimeTag =>
            _registrations[typeof(TLifetimeTag)].ToList();

        public void Register(RegistrationBuilderFactory builderFactory, IReadOnlyList<IRegistration> registrations)
        {
            ThrowIf.Argument.IsNull(builderFactory, nameof(builderFactory));
            ThrowIf.Argument.IsNull(registrations, nameof(registrations));

            foreach (var registration in registrations)
            {
                var builder = registration.Register(builderFactory);
                var componentType = registration.ComponentType;

                foreach (var target in _resolveReactorTargets.Where(t => t.IsAssignableFrom(componentType)))
                {
                    builder.AddResolveHandler(target);
                }

                // In order, innermost first.
                foreach (var proxyConstructor in _proxies[componentType])
                {
                    // The proxy stands for the component through each interface both implement.
                    foreach (var service in proxyConstructor.DeclaringType!.GetInterfaces().Where(i => i.IsAssignableFrom(componentType)))
                    {
                        builderFactory.RegisterDecorator(service, componentType, proxyConstructor);
                    }
                }
            }
        }
    }
}
