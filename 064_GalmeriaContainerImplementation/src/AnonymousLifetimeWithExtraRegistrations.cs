/*
 * A child lifetime that owns a separate Autofac scope, which the parent opens with extra
 * registrations. It still borrows the parent's registrator and registrations provider.
 */
using Autofac;

using Guard;

namespace Galmeria.Container.Implementation
{
    internal sealed class AnonymousLifetimeWithExtraRegistrations : LifetimeBase
    {
        private readonly object _tag;

        public AnonymousLifetimeWithExtraRegistrations(ILifetimeScope scope, LifetimeBase parent) : base(parent)
        {
            ThrowIf.Argument.IsNull(scope, nameof(scope));
            ThrowIf.Argument.IsNull(parent, nameof(parent));

            Scope = scope;
            // The scope's tag is read once here, and LifetimeTag returns this copy after the tree
            // check.
            _tag = scope.Tag;
        }

        protected internal override IRegistrationsProvider RegistrationProvider => Parent.RegistrationProvider;

        protected internal override ILifetimeScope Scope { get; }

        public override object LifetimeTag
        {
            get
            {
                ThrowIfTreeDisposed();

                return _tag;
            }
        }

        protected internal override IRegistrator Registrator => Parent.Registrator;
    }
}
