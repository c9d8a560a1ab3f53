/*
 * Registers a generic type through RegisterGenericType, exposed as the interfaces it implements,
 * with no single-instance or auto-activation option.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class GenericPerRequestRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {

		public GenericPerRequestRegistration(Type type) {
			Guard.ThrowIf.Argument.IsNull(type);
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			// Unlike GenericSingletonRegistration, SingleInstance is not called, so sharing is
			// left to the builder's default.
			IRegistrationBuilder registration = builderFactory.RegisterGenericType(ComponentType).AsImplementedInterfaces();

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}

}
