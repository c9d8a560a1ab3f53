/*
 * Each lifetime wraps an Autofac scope, resolves through it with itself pushed on a per-thread
 * stack, and lazily owns a Disposer for objects and actions added to it. Anonymous children reuse
 * the parent's scope. Other children open a new Autofac scope fed with extra and tag-specific
 * registrations, plus two factories that read that stack, so a component activated during a
 * resolve finds the lifetime that should own it. Disposal runs only the Disposer and then marks
 * the lifetime disposed; most members first check the whole parent chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Core.Activators.Delegate;
using Autofac.Core.Lifetime;

using Guard;
using Galmeria.Scaffolding;
using Galmeria.Extensions;

namespace Galmeria.Container.Implementation
{
    internal abstract class LifetimeBase : ILifetimeInternal
    {
        /// <summary>
        /// Looked up by name in the Autofac assembly and throws if that type is absent. It is read
        /// only by the AutoActivateService initializer.
        /// </summary>
        private static Type AutoActivateServiceType =>
            typeof(ContainerBuilder)
                .Assembly
                .GetType("Autofac.Core.AutoActivateService") ??
            throw new NullReferenceException("AutoActivateServiceType");

        /// <summary>
        /// Guards lazy creation of _disposer and every read and write of _disposed.
        /// </summary>
        private readonly object _syncRoot = new();

        private bool _disposed;
        private Disposer? _disposer;

        /// <summary>
        /// Per-thread stack of lifetimes that are resolving or activating. Resolve and
        /// auto-activation push the lifetime, LifetimeCorrector pushes the owner of a shared
        /// component, and the RegisterLifetimeScope factories read the top. Each push is paired
        /// with a pop in a finally or dispose, so the stack returns to its prior depth.
        /// </summary>
        private static ThreadLocal<Stack<ILifetimeInternal>>
            CurrentLifetime { get; } = new(() => new Stack<ILifetimeInternal>());

        protected LifetimeBase(LifetimeBase? parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Set when disposal starts and never cleared, even if disposal throws. It does not block
        /// further calls; only _disposed does.
        /// </summary>
        public bool IsDisposing { get; private set; }

        /// <summary>
        /// Created on first use under _syncRoot with a double check, so concurrent callers share
        /// one instance. Asking for it once the tree is disposed throws instead of creating a new
        /// one.
        /// </summary>
        private Disposer Disposer
        {
            get
            {
                ThrowIfTreeDisposed();

                if (_disposer is null)
                {
                    lock (_syncRoot)
                    {
                        _disposer ??= new Disposer();
                    }
                }

                return _disposer;
            }
        }

        public abstract object LifetimeTag { get; }

        protected LifetimeBase? Parent { get; }

        protected internal abstract ILifetimeScope Scope { get; }

        protected internal abstract IRegistrator Registrator { get; }

        protected internal abstract IRegistrationsProvider RegistrationProvider { get; }

        /// <summary>
        /// The disposed check sits outside the try, so ObjectDisposedException reaches the caller
        /// unwrapped, while Autofac failures become DependencyResolvingException. The finally pops
        /// even on failure, keeping the thread's stack balanced.
        /// </summary>
        TReturn ILifetimeInternal.Resolve<TReturn>()
        {
            ThrowIfTreeDisposed();

            try
            {
                // Pushed before resolving, so the ILifetimeInternal and ILifetimeCorrector
                // factories invoked during this resolve see this lifetime on top.
                CurrentLifetime.Value!.Push(this);

                var returnValue = Scope.Resolve<TReturn>();

                return returnValue;
            }
            catch (Exception exception)
            {
                throw new DependencyResolvingException(exception);
            }
            finally
            {
                CurrentLifetime.Value!.Pop();
            }
        }

        TReturn ILifetimeInternal.Resolve<TReturn, TArgument>(TArgument argument)
        {
            ThrowIfTreeDisposed();

            // Keyed by the generic argument type, not the runtime type: Resolve<T, object>("x")
            // offers a parameter of type object, which a constructor parameter of type string
            // won't receive.
            var typedParameter = new TypedParameter(typeof(TArgument), argument!);

            try
            {
                CurrentLifetime.Value!.Push(this);

                var returnValue = Scope.Resolve<TReturn>(typedParameter);

                return returnValue;
            }
            catch (Exception exception)
            {
                throw new DependencyResolvingException(exception);
            }
            finally
            {
                CurrentLifetime.Value!.Pop();
            }
        }

        /// <summary>
        /// Same pattern as the one-argument overload, with one TypedParameter per argument.
        /// </summary>
        TReturn ILifetimeInternal.Resolve<TReturn, TArgument1, TArgument2>(TArgument1 argument1, TArgument2 argument2)
        {
            ThrowIfTreeDisposed();

            var typedParameter1 = new TypedParameter(typeof(TArgument1), argument1!);
            var typedParameter2 = new TypedParameter(typeof(TArgument2), argument2!);

            try
            {
                CurrentLifetime.Value!.Push(this);

                var returnValue = Scope.Resolve<TReturn>(typedParameter1, typedParameter2);

                return returnValue;
            }
            catch (Exception exception)
            {
                throw new DependencyResolvingException(exception);
            }
            finally
            {
                CurrentLifetime.Value!.Pop();
            }
        }

        /// <summary>
        /// Same pattern, three typed parameters.
        /// </summary>
        TReturn ILifetimeInternal.Resolve<TReturn, TArgument1, TArgument2, TArgument3>(TArgument1 argument1,
            TArgument2 argument2, TArgument3 argument3)
        {
            ThrowIfTreeDisposed();

            var typedParameter1 = new TypedParameter(typeof(TArgument1), argument1!);
            var typedParameter2 = new TypedParameter(typeof(TArgument2), argument2!);
            var typedParameter3 = new TypedParameter(typeof(TArgument3), argument3!);

            try
            {
                CurrentLifetime.Value!.Push(this);

                var returnValue = Scope.Resolve<TReturn>(typedParameter1, typedParameter2, typedParameter3);

                return returnValue;
            }
            catch (Exception exception)
            {
                throw new DependencyResolvingException(exception);
            }
            finally
            {
                CurrentLifetime.Value!.Pop();
            }
        }

        /// <summary>
        /// Same pattern, four typed parameters.
        /// </summary>
        TReturn ILifetimeInternal.Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4>(TArgument1 argument1,
            TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
        {
            ThrowIfTreeDisposed();

            var typedParameter1 = new TypedParameter(typeof(TArgument1), argument1!);
            var typedParameter2 = new TypedParameter(typeof(TArgument2), argument2!);
            var typedParameter3 = new TypedParameter(typeof(TArgument3), argument3!);
            var typedParameter4 = new TypedParameter(typeof(TArgument4), argument4!);

            try
            {
                CurrentLifetime.Value!.Push(this);

                var returnValue = Scope.Resolve<TReturn>(typedParameter1, typedParameter2, typedParameter3,
                    typedParameter4);

                return returnValue;
            }
            catch (Exception exception)
            {
                throw new DependencyResolvingException(exception);
            }
            finally
            {
                CurrentLifetime.Value!.Pop();
            }
        }

        /// <summary>
        /// Same pattern, five typed parameters.
        /// </summary>
        TReturn ILifetimeInternal.Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(
            TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4,
            TArgument5 argument5)
        {
            ThrowIfTreeDisposed();

            var typedParameter1 = new TypedParameter(typeof(TArgument1), argument1!);
            var typedParameter2 = new TypedParameter(typeof(TArgument2), argument2!);
            var typedParameter3 = new TypedParameter(typeof(TArgument3), argument3!);
            var typedParameter4 = new TypedParameter(typeof(TArgument4), argument4!);
            var typedParameter5 = new TypedParameter(typeof(TArgument5), argument5!);

            try
            {
                CurrentLifetime.Value!.Push(this);

                var returnValue = Scope.Resolve<TReturn>(typedParameter1, typedParameter2, typedParameter3,
                    typedParameter4, typedParameter5);

                return returnValue;
            }
            catch (Exception exception)
            {
                throw new DependencyResolvingException(exception);
            }
            finally
            {
                CurrentLifetime.Value!.Pop();
            }
        }

        /// <summary>
        /// Tracked objects are disposed in reverse order of addition when this lifetime is
        /// disposed.
        /// </summary>
        void ILifetimeInternal.AddForDispose(object candidate)
        {
            ThrowIf.Argument.IsNull(candidate, nameof(candidate));
            ThrowIfTreeDisposed();

            Disposer.AddIfDisposable(candidate);
        }

        /// <summary>
        /// Before-dispose actions run in the order added, before any tracked object is disposed.
        /// </summary>
        public void AddBeforeDisposeAction(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));
            ThrowIfTreeDisposed();

            Disposer.AddBeforeDisposeAction(action);
        }

        public void AddDisposeAction(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));
            ThrowIfTreeDisposed();

            Disposer.AddDisposeAction(new DisposeAction(action));
        }

        public void AddDisposeAction(Func<ValueTask> func)
        {
            ThrowIf.Argument.IsNull(func, nameof(func));
            ThrowIfTreeDisposed();

            Disposer.AddDisposeAction(new DisposeAsyncAction(func));
        }

        /// <summary>
        /// The Task-returning delegate is adapted to ValueTask and invoked only at disposal time.
        /// </summary>
        public void AddDisposeAction(Func<Task> func)
        {
            ThrowIf.Argument.IsNull(func, nameof(func));
            ThrowIfTreeDisposed();

            Disposer.AddDisposeAction(new DisposeAsyncAction(() => new ValueTask(func())));
        }

        /// <summary>
        /// No new Autofac scope is opened: the child resolves from this lifetime's scope and
        /// differs only in tag and Disposer.
        /// </summary>
        public INestedLifetime CreateLifetime()
        {
            ThrowIfTreeDisposed();

            return new AnonymousLifetime(this);
        }

        public INestedLifetime CreateLifetime(IReadOnlyList<IRegistration> additionalRegistrations)
        {
            ThrowIfTreeDisposed();
            ThrowIf.Argument.IsNull(additionalRegistrations, nameof(additionalRegistrations));

            // An empty list takes the anonymous path. Otherwise a new Autofac scope sees the extra
            // registrations on top of this scope's registrations.
            if (additionalRegistrations.IsEmpty())
            {
                return CreateLifetime();
            }

            var innerScope = Scope.BeginLifetimeScope(OnBeginAnonymousLifetimeScope);
            var lifetime = new AnonymousLifetimeWithExtraRegistrations(innerScope, this);

            // Auto-activating components are created now; on failure the new lifetime is disposed
            // and LifetimeCreationException is thrown.
            FinishLifetimeInitialization(lifetime);

            return lifetime;

            void OnBeginAnonymousLifetimeScope(ContainerBuilder builder)
            {
                this.OnBeginAnonymousLifetimeScope(builder, additionalRegistrations);
                RegisterLifetimeScope(builder);
            }
        }

        /// <summary>
        /// Returns the nearest lifetime, starting with this one, whose tag is among the
        /// registration's matching scope tags. Callers expect some ancestor to match.
        /// </summary>
        private ILifetimeInternal FindSuitableLifetime(IComponentRegistration registration)
        {
            var lifetimesTags = registration.MatchingLifetimeScopeTags();

            if (lifetimesTags.Contains(LifetimeTag))
            {
                return this;
            }

            return Parent!.FindSuitableLifetime(registration);
        }

        public INestedLifetime CreateLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations = null)
            where TLifetimeTag : INamedLifetimeTag
        {
            ThrowIfTreeDisposed();

            // Only an heir of INamedLifetimeTag is accepted: CreateLifetime<INamedLifetimeTag>()
            // throws, while a derived tag type goes on.
            if (typeof(TLifetimeTag) == typeof(INamedLifetimeTag))
            {
                throw new InvalidOperationException("You must provide heir of INamedLifetimeTag");
            }

            return CreateTaggedLifetime<TLifetimeTag>(additionalRegistrations);
        }

        /// <summary>
        /// Opens the child lifetime tagged TLifetimeTag, named or isolated (IIsolatedLifetimeFactory).
        /// </summary>
        internal INestedLifetime CreateTaggedLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations)
            where TLifetimeTag : ILifetimeTag
        {
            ThrowIfTreeDisposed();

            // The Type object of TLifetimeTag becomes the Autofac scope tag. The callback then
            // adds the extra registrations and the provider's registrations for that tag.
            var innerScope = Scope.BeginLifetimeScope(typeof(TLifetimeTag), OnBeginNamedLifetimeScope);
            var lifetime = new Lifetime(innerScope, RegistrationProvider, Registrator, this);

            FinishLifetimeInitialization(lifetime);

            return lifetime;

            void OnBeginNamedLifetimeScope(ContainerBuilder builder)
            {
                this.OnBeginNamedLifetimeScope<TLifetimeTag>(builder, additionalRegistrations);
                RegisterLifetimeScope(builder);
            }
        }

        /// <summary>
        /// The named lifetime is created as by CreateLifetime; only its disposal is awaited.
        /// </summary>
        public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(
            IReadOnlyList<IRegistration>? additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag =>
            new((IAsyncNestedLifetime)CreateLifetime<TLifetimeTag>(additionalRegistrations));

        private void OnBeginNamedLifetimeScope<TLifetimeTag>(ContainerBuilder builder,
            IReadOnlyList<IRegistration>? additionalRegistrations) where TLifetimeTag : ILifetimeTag
        {
            // Extra registrations come first, then the provider's registrations for TLifetimeTag;
            // both reach the Registrator in that order.
            var registrations = new List<IRegistration>();

            if (additionalRegistrations is not null)
            {
                registrations.AddRange(additionalRegistrations);
            }

            var targetRegistrations = RegistrationProvider.GetRegistrations<TLifetimeTag>();

            registrations.AddRange(targetRegistrations);

            var builderFactory = new RegistrationBuilderFactory(builder, true);

            Registrator.Register(builderFactory, registrations);
        }

        private void OnBeginAnonymousLifetimeScope(ContainerBuilder builder,
            IReadOnlyList<IRegistration>? additionalRegistrations)
        {
            // Null counts as no registrations.
            var registrations = additionalRegistrations ?? Array.Empty<IRegistration>();
            var builderFactory = new RegistrationBuilderFactory(builder, true);

            Registrator.Register(builderFactory, registrations);
        }

        /// <summary>
        /// Both factories are ExternallyOwned, so Autofac never disposes the lifetimes or
        /// correctors they return.
        /// </summary>
        private void RegisterLifetimeScope(ContainerBuilder builder)
        {
            // Resolving ILifetime, IAsyncLifetime or ILifetimeInternal yields whatever lifetime is
            // on top of the calling thread's stack at that moment. That need not be the lifetime
            // owning this scope.
            builder
                .Register<ILifetimeInternal?>(_ => CurrentLifetime.Value!.Peek())
                .As<ILifetime>()
                .As<IAsyncLifetime>()
                .As<ILifetimeInternal>()
                .ExternallyOwned();

            builder
                .Register((_, parameters) =>
                {
                    // Expects exactly one argument, a TypedParameter carrying the
                    // IComponentRegistration being activated, as CustomLifetimeControl supplies.
                    // Single throws on any other count.
                    var parameter = parameters.Single() as TypedParameter;
                    ThrowIf.Variable.IsNull(parameter, nameof(parameter));

                    var registration = parameter!.Value as IComponentRegistration;

                    ThrowIf.Variable.IsNull(registration, nameof(registration));


                    // Instances that are not shared need no correction and stay with the current
                    // lifetime.
                    if (registration!.Sharing != InstanceSharing.Shared)
                    {
                        return EmptyLifetimeCorrector.Instance;
                    }

                    var lifetime = (LifetimeBase)CurrentLifetime.Value!.Peek();
                    var suitableLifetime = lifetime.FindSuitableLifetime(registration);

                    if (ReferenceEquals(lifetime, suitableLifetime))
                    {
                        return EmptyLifetimeCorrector.Instance;
                    }

                    // Example: a shared component tagged for an outer named lifetime, activated
                    // from an inner anonymous one, gets a corrector that pushes the outer
                    // lifetime. The instance is then added to the outer lifetime's Disposer.
                    var corrector = new LifetimeCorrector(suitableLifetime);

                    return corrector;
                })
                .As<ILifetimeCorrector>()
                .ExternallyOwned();
        }

        /// <summary>
        /// Metadata key marking a registration as already auto-activated.
        /// </summary>
        private static class MetadataKeys
        {
            internal const string AutoActivated = "__AutoActivated";
        }

        /// <summary>
        /// If activation fails, the half-built lifetime is disposed. If that dispose also fails,
        /// both exceptions go into one LifetimeCreationException.
        /// </summary>
        private static void FinishLifetimeInitialization(LifetimeBase lifetime)
        {
            try
            {
                InstantiateAutoActivateComponents(lifetime);
            }
            catch (Exception exception)
            {
                try
                {
                    lifetime.Dispose();
                }
                catch (Exception disposeException)
                {
                    throw new LifetimeCreationException(exception, disposeException);
                }

                throw new LifetimeCreationException(exception);
            }
        }

        /// <summary>
        /// Instance of that service, used to look up auto-activating registrations.
        /// </summary>
        private static readonly Service AutoActivateService = Activator.CreateInstance(AutoActivateServiceType) as
            Service ?? throw new NullReferenceException("AutoActivateService");

        /// <summary>
        /// Makes the given lifetime current for one activation: the constructor pushes it and
        /// FreeManagedResources pops it, so it must be disposed on the constructing thread.
        /// </summary>
        private sealed class LifetimeCorrector : BaseDisposable, ILifetimeCorrector
        {
            public LifetimeCorrector(ILifetimeInternal lifetime)
            {
                ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

                CurrentLifetime.Value!.Push(lifetime);
            }

            protected override void FreeManagedResources() => CurrentLifetime.Value!.Pop();
        }

        /// <summary>
        /// Shared instance used when no lifetime shift is needed; it never touches the stack.
        /// </summary>
        internal sealed class EmptyLifetimeCorrector : BaseDisposable, ILifetimeCorrector
        {
            public static ILifetimeCorrector Instance { get; } = new EmptyLifetimeCorrector();
        }

        private static void InstantiateAutoActivateComponents(LifetimeBase lifetime)
        {
            var scope = lifetime.Scope;

            // Activates only registrations not yet flagged whose lifetime is a
            // MatchingScopeLifetime including this scope's tag.
            foreach (var registration in scope.ComponentRegistry
                         .ServiceRegistrationsFor(AutoActivateService)
                         .Where(r => !r.Metadata.ContainsKey(MetadataKeys.AutoActivated)))
            {
                if (registration.Registration.Target.Lifetime is
                    MatchingScopeLifetime matchingScopeLifetime &&
                    matchingScopeLifetime.TagsToMatch.Contains(scope.Tag))
                {
                    try
                    {
                        CurrentLifetime.Value!.Push(lifetime);

                        var resolveRequest = new ResolveRequest(AutoActivateService, registration,
                            Enumerable.Empty<Parameter>());

                        lifetime
                            .Scope
                            .ResolveComponent(resolveRequest);
                    }
                    finally
                    {
                        // Flagged in finally, so a registration that threw is not retried by a
                        // later call, while its exception still propagates.
                        registration.Metadata[MetadataKeys.AutoActivated] = true;

                        CurrentLifetime.Value!.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Blocks on the shared path; Wait wraps failures in AggregateException.
        /// </summary>
        public void Dispose() => Dispose(false).Wait();

        public ValueTask DisposeAsync() => new(Dispose(true));

        /// <summary>
        /// Only the Disposer is disposed, never Scope. If it throws, _disposed stays false and
        /// FreeManagedResources is skipped, so the lifetime stays usable and disposal can be
        /// retried.
        /// </summary>
        private async Task Dispose(bool isAsync)
        {
            IsDisposing = true;

            if (isAsync)
            {
                if (_disposer is not null)
                {
                    await _disposer.DisposeAsync().ConfigureAwait(false);
                }
            }
            else
            {
                _disposer?.Dispose();
            }

            lock (_syncRoot)
            {
                _disposed = true;

                FreeManagedResources();
            }
        }

        /// <summary>
        /// Hook for derived types, called at the end of each completed disposal while _syncRoot is
        /// held.
        /// </summary>
        protected virtual void FreeManagedResources()
        {
        }

        /// <summary>
        /// Checks this lifetime and then every ancestor, so guarded members throw once any lifetime
        /// above has been disposed. The cost grows with nesting depth.
        /// </summary>
        protected void ThrowIfTreeDisposed()
        {
            ThrowIfDisposed();

            Parent?.ThrowIfTreeDisposed();
        }

        private void ThrowIfDisposed()
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }
            }
        }
    }
}
