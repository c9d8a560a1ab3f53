using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Autofac;
using Autofac.Builder;

using Galmeria.Interceptors;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Builds the root: an Autofac container holding only the container's own factories and, nested in it, the lifetime tagged
    /// TRootLifetimeTag, whose registrations are registered and auto-activated on Build.
    /// </summary>
    public sealed class RootLifetimeBuilder<TRootLifetimeTag> : IRootLifetimeBuilder where TRootLifetimeTag : INamedLifetimeTag
    {
        private const string CallLoggerPrefix = "CallLoggerFor";
        private const string GuardFromConcurrentDisposePrefix = "GuardFromConcurrentDisposeFor";

        private readonly List<IRegistration> _registrations = new();
        private IReadOnlyList<string>? _assemblyInterceptionExceptions;

        public IRootLifetimeBuilder WithRegistrations(IReadOnlyList<IRegistration> registrations)
        {
            ThrowIf.Argument.IsNull(registrations, nameof(registrations));

            _registrations.AddRange(registrations);

            return this;
        }

        /// <summary>
        /// Components get their generated CallLoggerFor* proxy as decorator, except those of the
        /// assemblies named in assemblyInterceptionExceptions.
        /// </summary>
        public IRootLifetimeBuilder WithLoggingInterception(IReadOnlyList<string> assemblyInterceptionExceptions)
        {
            ThrowIf.Argument.IsNull(assemblyInterceptionExceptions, nameof(assemblyInterceptionExceptions));

            _assemblyInterceptionExceptions = assemblyInterceptionExceptions;

            return this;
        }

        public INestedLifetime Build()
        {
            var componentTypes = _registrations.Select(r => r.ComponentType).ToList();
            // A GuardFromConcurrentDisposeFor* proxy always wraps its component (no option names
            // it); the logging proxy, when on, wraps that.
            var proxies = GetProxies(componentTypes, GuardFromConcurrentDisposePrefix, 1, Array.Empty<string>())
                .Concat(_assemblyInterceptionExceptions is null
                    ? new Dictionary<Type, ConstructorInfo>()
                    : GetProxies(componentTypes, CallLoggerPrefix, 2, _assemblyInterceptionExceptions))
                .ToLookup(p => p.Key, p => p.Value);
            var registrator = new Registrator(_registrations.ToList(), proxies);

            // The container's own factories, resolvable from every lifetime.
            var containerBuilder = new ContainerBuilder();
            containerBuilder.RegisterGeneric(typeof(Factory<>)).As(typeof(IFactory<>));
            containerBuilder.RegisterGeneric(typeof(Factory<,>)).As(typeof(IFactory<,>));
            containerBuilder.RegisterGeneric(typeof(Factory<,,>)).As(typeof(IFactory<,,>));
            containerBuilder.RegisterGeneric(typeof(Factory<,,,>)).As(typeof(IFactory<,,,>));
            containerBuilder.RegisterGeneric(typeof(Factory<,,,,>)).As(typeof(IFactory<,,,,>));
            containerBuilder.RegisterGeneric(typeof(Factory<,,,,,>)).As(typeof(IFactory<,,,,,>));
            containerBuilder.RegisterGeneric(typeof(DecoratingFactory<,>)).As(typeof(IFactoryWithDecorators<,>));
            containerBuilder.RegisterGeneric(typeof(DecoratingFactory<,,>)).As(typeof(IFactoryWithDecorators<,,>));
            containerBuilder.RegisterGeneric(typeof(IsolatedLifetimeFactory<,>)).As(typeof(IIsolatedLifetimeFactory<,>));

            // The lifetimes auto-activate their components themselves, with the owning lifetime
            // current; Autofac must not do it first in each new scope.
            var container = containerBuilder.Build(ContainerBuildOptions.IgnoreStartableComponents);
            var rootLifetime = new Lifetime(container, registrator, registrator, null).CreateLifetime<TRootLifetimeTag>();

            return new RootLifetime(container, rootLifetime);
        }

        /// <summary>
        /// A proxy belongs to the component named in its [InterceptorProxyClass] or, without one,
        /// to the component of the same assembly whose name follows the prefix.
        /// </summary>
        private static Dictionary<Type, ConstructorInfo> GetProxies(IEnumerable<Type> componentTypes, string prefix,
            int parameterCount, IReadOnlyList<string> assemblyInterceptionExceptions)
        {
            var proxies = new Dictionary<Type, ConstructorInfo>();

            foreach (var components in componentTypes.Where(t => !t.IsGenericTypeDefinition).Distinct().GroupBy(t => t.Assembly))
            {
                if (assemblyInterceptionExceptions.Contains(components.Key.GetName().Name))
                {
                    continue;
                }

                var proxyTypes = components.Key.GetTypes()
                    .Where(t => t.Name.StartsWith(prefix, StringComparison.Ordinal) && !t.IsGenericTypeDefinition &&
                                t.IsDefined(typeof(InterceptorProxyClassAttribute), false))
                    .ToList();

                foreach (var component in components)
                {
                    var proxyType = proxyTypes.FirstOrDefault(p => p.GetCustomAttributes<InterceptorProxyClassAttribute>().Any(a => a.TypeOfProxyTarget == component)) ??
                                    proxyTypes.FirstOrDefault(p => p.Name == prefix + component.Name);

                    if (proxyType is not null)
                    {
                        // Generated proxies take the wrapped value and, the logging ones, the logger.
                        proxies.Add(component, proxyType
                            .GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                            .Single(c => c.GetParameters().Length == parameterCount));
                    }
                }
            }

            return proxies;
        }
    }
}
