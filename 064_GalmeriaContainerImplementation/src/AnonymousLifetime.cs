/*
 * A child lifetime that reuses its parent's Autofac scope, registrator and registrations provider.
 * It adds only its own tag and its own Disposer.
 */
using Guard;

namespace Galmeria.Container.Implementation
{
    internal sealed class AnonymousLifetime : LifetimeBase
    {
        public AnonymousLifetime(LifetimeBase parent) : base(parent)
        {
            ThrowIf.Argument.IsNull(parent, nameof(parent));
        }

        protected internal override IRegistrationsProvider RegistrationProvider => Parent.RegistrationProvider;

        protected internal override Autofac.ILifetimeScope Scope => Parent.Scope;

        public override object LifetimeTag
        {
            get
            {
                ThrowIfTreeDisposed();

                // Returning the instance gives each anonymous lifetime a tag distinct from every
                // other lifetime's tag.
                return this;
            }
        }

        protected internal override IRegistrator Registrator => Parent.Registrator;
    }
}
