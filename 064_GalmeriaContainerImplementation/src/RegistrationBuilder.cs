/*
 * Adapts one Autofac registration to the container's IRegistrationBuilder. Each fluent call
 * forwards to the Autofac registration or to a callback that exposes services, and returns this so
 * calls can be chained. ExternallyOwned also sets IsExternallyOwned, which the custom lifetime
 * control set up by RegistrationBuilderFactory reads. AddResolveHandler closes a private generic
 * method over a type known only at run time and adds activation middleware that notifies resolve
 * reactors around construction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Autofac;
using Autofac.Core.Resolving.Pipeline;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Hands each builder call on to the Autofac registration; externally owned is only recorded,
    /// for the lifetime's own disposal.
    /// </summary>
    internal sealed class RegistrationBuilder<TActivatorData, TRegistrationStyle> : IRegistrationBuilder
    {
        /// <summary>
        /// Looked up once per closed builder type; if the method cannot be found, the throw makes
        /// type initialization fail instead of failing later at a call.
        /// </summary>
        private static readonly MethodInfo AddResolveHandlerMethod =
            typeof(RegistrationBuilder<TActivatorData, TRegistrationStyle>).GetMethod(nameof(AddResolveHandlerOf), BindingFlags.NonPublic | BindingFlags.Instance) ??
            throw new NullReferenceException(nameof(AddResolveHandlerMethod));

        private readonly Autofac.Builder.IRegistrationBuilder<object, TActivatorData, TRegistrationStyle> _registration;
        /// <summary>
        /// The two steps that expose services come as callbacks because the Autofac call depends on
        /// the kind of registration; for example, open generics expose only matching interface
        /// definitions.
        /// </summary>
        private readonly Action _asImplementedInterfaces;
        private readonly Action _asSelf;

        public RegistrationBuilder(Autofac.Builder.IRegistrationBuilder<object, TActivatorData, TRegistrationStyle> registration,
            Action asImplementedInterfaces, Action asSelf)
        {
            ThrowIf.Argument.IsNull(registration, nameof(registration));
            ThrowIf.Argument.IsNull(asImplementedInterfaces, nameof(asImplementedInterfaces));
            ThrowIf.Argument.IsNull(asSelf, nameof(asSelf));

            _registration = registration;
            _asImplementedInterfaces = asImplementedInterfaces;
            _asSelf = asSelf;
        }

        public bool IsExternallyOwned { get; private set; }

        public IRegistrationBuilder AsImplementedInterfaces()
        {
            _asImplementedInterfaces();

            return this;
        }

        public IRegistrationBuilder AsSelf()
        {
            _asSelf();

            return this;
        }

        /// <summary>
        /// Inside a named scope Autofac shares the instance in that scope (its tag is the scope's).
        /// </summary>
        public IRegistrationBuilder SingleInstance()
        {
            _registration.SingleInstance();

            return this;
        }

        public IRegistrationBuilder AutoActivate()
        {
            _registration.AutoActivate();

            return this;
        }

        public IRegistrationBuilder ExternallyOwned()
        {
            // With custom lifetime control, the Autofac registration is already externally owned,
            // so this flag alone decides whether the owning lifetime disposes the instance.
            IsExternallyOwned = true;
            _registration.ExternallyOwned();

            return this;
        }

        /// <summary>
        /// Every IResolveReactor&lt;type&gt; of the resolving scope is told before the instance is
        /// built (OnPreparing) and after (OnResolving, with the lifetime that owns the instance).
        /// </summary>
        public IRegistrationBuilder AddResolveHandler(Type type)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));

            // The generic method takes no parameters, so the argument array is null; the given
            // type becomes TType.
            AddResolveHandlerMethod.MakeGenericMethod(type).Invoke(this, null);

            return this;
        }

        private void AddResolveHandlerOf<TType>() =>
            _registration.ConfigurePipeline(pipeline =>
                pipeline.Use(PipelinePhase.Activation, MiddlewareInsertionMode.EndOfPhase, (context, next) =>
                {
                    // Resolved once per activation and reused for both phases, so the same
                    // reactors receive OnPreparing and OnResolving.
                    var reactors = context.Resolve<IEnumerable<IResolveReactor<TType>>>();

                    foreach (var reactor in reactors)
                    {
                        // LimitType is the concrete type being built, which is known before the
                        // instance exists.
                        reactor.OnPreparing(context, context.Registration.Activator.LimitType);
                    }

                    // Runs the rest of the activation; after it returns, context.Instance holds
                    // the built component that the cast below relies on.
                    next(context);

                    // Resolved from the activating context, so it yields the lifetime that owns
                    // the new instance.
                    var lifetime = context.Resolve<ILifetime>();

                    foreach (var reactor in reactors)
                    {
                        reactor.OnResolving(context, lifetime, (TType)context.Instance!);
                    }
                }));
    }
}
