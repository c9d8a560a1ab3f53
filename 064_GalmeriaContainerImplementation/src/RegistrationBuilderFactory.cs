/*
 * Creates registrations in one Autofac ContainerBuilder for concrete types, open generics, types
 * with fixed constructor arguments, and instances, and wraps each one in a RegistrationBuilder.
 * Wrap applies the ownership rule: with custom lifetime control Autofac does not dispose, and the
 * decision rests with the builder's IsExternallyOwned flag. That flag is read lazily, so a later
 * ExternallyOwned call still counts. RegisterDecorator adds proxy decorators limited to one
 * implementation type, using reflection because the service type is only known at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Autofac;
using Autofac.Builder;

using Galmeria.Common.Logging;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Turns registrations into Autofac registrations of one scope builder. With custom lifetime
    /// control, Autofac owns nothing: the lifetime that owns an instance disposes it, unless the
    /// registration is externally owned.
    /// </summary>
    internal sealed class RegistrationBuilderFactory : IRegistrationBuilderFactory
    {
        /// <summary>
        /// Needed because RegisterDecorator&lt;TService&gt; takes the service as a type argument,
        /// while callers have it only as a Type value; the lookup runs once.
        /// </summary>
        private static readonly MethodInfo RegisterDecoratorMethod =
            typeof(RegistrationBuilderFactory).GetMethod(nameof(RegisterDecoratorOf), BindingFlags.NonPublic | BindingFlags.Static) ??
            throw new NullReferenceException(nameof(RegisterDecoratorMethod));

        private readonly ContainerBuilder _builder;
        /// <summary>
        /// Fixed per factory and applied to every registration that Wrap produces.
        /// </summary>
        private readonly bool _customLifetimeControl;

        public RegistrationBuilderFactory(ContainerBuilder builder, bool customLifetimeControl)
        {
            ThrowIf.Argument.IsNull(builder, nameof(builder));

            _builder = builder;
            _customLifetimeControl = customLifetimeControl;
        }

        public IRegistrationBuilder RegisterType(Type type)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));

            var registration = _builder.RegisterType(type);

            // The callbacks capture this registration, so the RegistrationBuilder can expose
            // services later, whenever its caller asks.
            return Wrap(registration, () => registration.AsImplementedInterfaces(), () => registration.AsSelf());
        }

        public IRegistrationBuilder RegisterType<TType>() => RegisterType(typeof(TType));

        public IRegistrationBuilder RegisterGenericType(Type type)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));

            var registration = _builder.RegisterGeneric(type);
            // An open generic serves only the interfaces that take its own type parameters.
            var interfaces = type.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericArguments().SequenceEqual(type.GetGenericArguments()))
                .Select(i => i.GetGenericTypeDefinition())
                .ToArray();

            // Example: for Repo<T> implementing IRepo<T> and IComparable<int>, only IRepo<> is
            // kept, because the arguments of IComparable<int> differ from Repo's own.
            return Wrap(registration, () => registration.As(interfaces), () => registration.AsSelf());
        }

        public IRegistrationBuilder RegisterTypeWithCustomDependencies(Type type, IReadOnlyCollection<ICustomDependency> dependencies)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));
            ThrowIf.Argument.IsNull(dependencies, nameof(dependencies));

            var registration = _builder.RegisterType(type);

            foreach (var dependency in dependencies)
            {
                // Each dependency supplies the constructor argument matched by its interface type,
                // so that parameter is not resolved from the container.
                registration.WithParameter(new TypedParameter(dependency.ImplementedInterface, dependency.Instance));
            }

            return Wrap(registration, () => registration.AsImplementedInterfaces(), () => registration.AsSelf());
        }

        public IRegistrationBuilder RegisterInstance(object instance)
        {
            ThrowIf.Argument.IsNull(instance, nameof(instance));

            var registration = _builder.RegisterInstance(instance);

            return Wrap(registration, () => registration.AsImplementedInterfaces(), () => registration.AsSelf());
        }

        /// <summary>
        /// Wraps every instance of componentType resolved as service in the proxy that
        /// proxyConstructor builds from the instance (and the logger, for the logging proxies).
        /// </summary>
        internal void RegisterDecorator(Type service, Type componentType, ConstructorInfo proxyConstructor) =>
            RegisterDecoratorMethod.MakeGenericMethod(service).Invoke(null, new object[] { _builder, componentType, proxyConstructor });

        private static void RegisterDecoratorOf<TService>(ContainerBuilder builder, Type componentType, ConstructorInfo proxyConstructor)
            where TService : class =>
            builder.RegisterDecorator<TService>(
                (context, _, instance) => (TService)proxyConstructor.Invoke(proxyConstructor.GetParameters().Length == 1
                    ? new object[] { instance }
                    : new object[] { instance, context.Resolve<ILogger>() }),
                decoratorContext => decoratorContext.ImplementationType == componentType);

        private IRegistrationBuilder Wrap<TActivatorData, TRegistrationStyle>(
            IRegistrationBuilder<object, TActivatorData, TRegistrationStyle> registration, Action asImplementedInterfaces, Action asSelf)
        {
            var builder = new RegistrationBuilder<TActivatorData, TRegistrationStyle>(registration, asImplementedInterfaces, asSelf);

            if (_customLifetimeControl)
            {
                // The lambda reads IsExternallyOwned each time it runs, so calling ExternallyOwned
                // on the builder after Wrap returns still takes effect.
                registration.ExternallyOwned().CustomLifetimeControl(() => builder.IsExternallyOwned);
            }

            return builder;
        }
    }
}
