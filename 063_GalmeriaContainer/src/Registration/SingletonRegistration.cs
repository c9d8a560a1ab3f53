/*
 * Registers a type as the interfaces it implements with one shared instance, auto-activated unless
 * the constructor flag is false.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class SingletonRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {
		private readonly bool _autoActivate;

		/// <summary>
		/// autoActivate defaults to true, so new SingletonRegistration&lt;T&gt;(type) yields an
		/// auto-activated single instance, while passing false skips the AutoActivate call.
		/// </summary>
		public SingletonRegistration(Type type, bool autoActivate = true) {
			Guard.ThrowIf.Argument.IsNull(type);

			_autoActivate = autoActivate;
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			IRegistrationBuilder registration = builderFactory.RegisterType(ComponentType).AsImplementedInterfaces().SingleInstance();

			if (_autoActivate) {
				registration.AutoActivate();
			}

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}
}
