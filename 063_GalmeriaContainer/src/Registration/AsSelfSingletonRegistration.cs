/*
 * Registers a type exposed as itself with one shared instance, auto-activated unless the
 * constructor flag says otherwise.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class AsSelfSingletonRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {
		private readonly bool _autoActivate;

		/// <summary>
		/// autoActivate defaults to true, so passing only a type gives an auto-activated single
		/// instance.
		/// </summary>
		public AsSelfSingletonRegistration(Type type, bool autoActivate = true) {
			Guard.ThrowIf.Argument.IsNull(type);

			_autoActivate = autoActivate;
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			// Options are applied in the order AsSelf, SingleInstance, then AutoActivate when the
			// flag is set.
			IRegistrationBuilder registration = builderFactory.RegisterType(ComponentType).AsSelf().SingleInstance();

			if (_autoActivate) {
				registration.AutoActivate();
			}

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}

}
