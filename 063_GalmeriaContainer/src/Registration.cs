/*
 * Base for registrations whose lifetime tag comes from the generic argument; subclasses supply the
 * component type and the builder calls.
 */
namespace Galmeria.Container {

	public abstract class Registration<TLifetimeTag> : IRegistration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {

		public Type LifetimeTag {
			get {
				return typeof(TLifetimeTag);
			}
		}
		public abstract Type ComponentType { get; }

		public abstract IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory);
	}
}
