using System;
using System.Linq;

using Galmeria.Container.Registration;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Opens, under the lifetime that resolved the factory, a lifetime tagged TLifetimeTag that holds
    /// the registrations of that tag and the given objects (through their interfaces), and resolves
    /// TReturn there. Disposing the wrapper disposes that lifetime.
    /// </summary>
    internal sealed class IsolatedLifetimeFactory<TLifetimeTag, TReturn> : IIsolatedLifetimeFactory<TLifetimeTag, TReturn>
        where TLifetimeTag : IIsolatedLifetimeTag
    {
        private readonly LifetimeBase _owner;

        public IsolatedLifetimeFactory(ILifetimeInternal owner)
        {
            ThrowIf.Argument.IsNull(owner, nameof(owner));

            _owner = (LifetimeBase)owner;
        }

        public IIsolatedLifetimeWrapper<TReturn> Create(params object[] objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));

            var lifetime = _owner.CreateTaggedLifetime<TLifetimeTag>(
                objects.Select(o => (IRegistration)new InstanceRegistration<TLifetimeTag>(o)).ToList());

            try
            {
                return new Wrapper(((ILifetimeInternal)lifetime).Resolve<TReturn>(), lifetime);
            }
            catch (Exception)
            {
                lifetime.Dispose();

                throw;
            }
        }

        private sealed class Wrapper : IIsolatedLifetimeWrapper<TReturn>
        {
            private readonly INestedLifetime _lifetime;

            public Wrapper(TReturn value, INestedLifetime lifetime)
            {
                Value = value;
                _lifetime = lifetime;
            }

            public TReturn Value { get; }

            public void Dispose() => _lifetime.Dispose();
        }
    }
}
