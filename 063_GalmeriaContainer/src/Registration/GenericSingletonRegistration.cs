/*
 * Registers a generic type as its implemented interfaces with one shared instance; there is no
 * auto-activation option.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class GenericSingletonRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {

		public GenericSingletonRegistration(Type type) {
			Guard.ThrowIf.Argument.IsNull(type);
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			// AutoActivate is never called here, because the constructor takes only the type and
			// no flag for it.
			IRegistrationBuilder registration = builderFactory.RegisterGenericType(ComponentType).AsImplementedInterfaces().SingleInstance();

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}

}
