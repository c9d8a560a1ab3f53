using Autofac;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Lifetime backed by its own Autofac scope, tagged with the lifetime tag type it was opened
    /// for. Disposing it ends that scope.
    /// </summary>
    internal sealed class Lifetime : LifetimeBase
    {
        public Lifetime(ILifetimeScope scope, IRegistrationsProvider registrationProvider, IRegistrator registrator,
            LifetimeBase? parent) : base(parent)
        {
            ThrowIf.Argument.IsNull(scope, nameof(scope));
            ThrowIf.Argument.IsNull(registrationProvider, nameof(registrationProvider));
            ThrowIf.Argument.IsNull(registrator, nameof(registrator));

            Scope = scope;
            RegistrationProvider = registrationProvider;
            Registrator = registrator;
        }

        protected internal override IRegistrationsProvider RegistrationProvider { get; }

        protected internal override ILifetimeScope Scope { get; }

        protected internal override IRegistrator Registrator { get; }

        public override object LifetimeTag
        {
            get
            {
                ThrowIfTreeDisposed();

                return Scope.Tag;
            }
        }

        protected override void FreeManagedResources() => Scope.Dispose();
    }
}
