/*
 * Registers a type as the interfaces it implements, with no single-instance or auto-activation
 * option.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class PerRequestRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {

		public PerRequestRegistration(Type type) {
			Guard.ThrowIf.Argument.IsNull(type);
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			// Unlike AsSelfPerRequestRegistration, AsSelf is not called, so this registration
			// exposes only the type's interfaces.
			IRegistrationBuilder registration = builderFactory.RegisterType(ComponentType).AsImplementedInterfaces();

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}

}
