/*
 * Registers a non-null type exposed as itself and adds no single-instance or auto-activation
 * option; ToString shows the component type.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class AsSelfPerRequestRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {

		public AsSelfPerRequestRegistration(Type type) {
			Guard.ThrowIf.Argument.IsNull(type);
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			// Only AsSelf is applied, so the type is not offered under the interfaces it
			// implements.
			IRegistrationBuilder registration = builderFactory.RegisterType(ComponentType).AsSelf();

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}

}
