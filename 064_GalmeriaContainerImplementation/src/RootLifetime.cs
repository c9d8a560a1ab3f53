/*
 * Pairs the top lifetime with the Autofac container it was built from. Creation and dispose-action
 * calls pass straight to the wrapped lifetime after null checks. Disposal first disposes that
 * lifetime, then the container.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Autofac;

using Guard;

// ReSharper disable ConvertToAutoProperty

namespace Galmeria.Container.Implementation
{
    internal sealed class RootLifetime : INestedLifetime
    {
        private readonly IContainer _container;
        private readonly INestedLifetime _rootLifetime;

        internal RootLifetime(IContainer container, INestedLifetime rootLifetime)
        {
            ThrowIf.Argument.IsNull(container, nameof(container));
            ThrowIf.Argument.IsNull(rootLifetime, nameof(rootLifetime));

            _container = container;
            _rootLifetime = rootLifetime;
        }

        public object LifetimeTag => _rootLifetime.LifetimeTag;

        /// <summary>
        /// Set when disposal starts and never reset; it is separate from the wrapped lifetime's
        /// flag.
        /// </summary>
        public bool IsDisposing { get; private set; }

        /// <summary>
        /// Children are created by the wrapped lifetime, so they are its descendants and check its
        /// disposed state.
        /// </summary>
        public INestedLifetime CreateLifetime() => _rootLifetime.CreateLifetime();

        public INestedLifetime CreateLifetime(IReadOnlyList<IRegistration> additionalRegistrations)
        {
            ThrowIf.Argument.IsNull(additionalRegistrations, nameof(additionalRegistrations));

            return _rootLifetime.CreateLifetime(additionalRegistrations);
        }

        public INestedLifetime CreateLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations = null)
            where TLifetimeTag : INamedLifetimeTag =>
            _rootLifetime.CreateLifetime<TLifetimeTag>(additionalRegistrations);

        public void AddBeforeDisposeAction(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));

            _rootLifetime.AddBeforeDisposeAction(action);
        }

        public void AddDisposeAction(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));

            _rootLifetime.AddDisposeAction(action);
        }

        public void AddDisposeAction(Func<ValueTask> func)
        {
            ThrowIf.Argument.IsNull(func, nameof(func));

            _rootLifetime.AddDisposeAction(func);
        }

        public void AddDisposeAction(Func<Task> func)
        {
            ThrowIf.Argument.IsNull(func, nameof(func));

            _rootLifetime.AddDisposeAction(func);
        }

        /// <summary>
        /// Blocks until both steps finish; exceptions arrive wrapped in AggregateException.
        /// </summary>
        public void Dispose() => Dispose(false).Wait();

        public ValueTask DisposeAsync() => new(Dispose(true));

        private async Task Dispose(bool isAsync)
        {
            IsDisposing = true;

            if (isAsync)
            {
                // The wrapped lifetime goes first, so its actions and tracked objects run while
                // the container is still alive; if it throws, the container is not disposed.
                await _rootLifetime.DisposeAsync().ConfigureAwait(false);
            }
            else
            {
                _rootLifetime.Dispose();
            }

            // The container is disposed synchronously on both paths.
            _container.Dispose();
        }
    }
}
