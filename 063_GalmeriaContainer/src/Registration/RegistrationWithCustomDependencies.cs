/*
 * Registers a type together with a caller-supplied collection of dependency objects and exposes it
 * as its implemented interfaces. Auto-activation and single-instance sharing are both on by
 * default, and either can be switched off in the constructor.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class RegistrationWithCustomDependencies<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {
		private readonly IReadOnlyCollection<ICustomDependency> _dependencies;
		private readonly bool _autoActivate;
		private readonly bool _isSingleInstance;

		public RegistrationWithCustomDependencies(Type type, IReadOnlyCollection<ICustomDependency> dependencies, bool autoActivate = true, bool isSingleInstance = true) {
			Guard.ThrowIf.Argument.IsNull(dependencies);
			Guard.ThrowIf.Argument.IsNull(type);

			_dependencies = dependencies;
			_autoActivate = autoActivate;
			_isSingleInstance = isSingleInstance;
			ComponentType = type;
		}

		public override Type ComponentType { get; }

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			// Both flags are applied after the interfaces, AutoActivate first and then
			// SingleInstance; with both false, only the custom dependencies separate this from a
			// plain PerRequestRegistration.
			IRegistrationBuilder registration = builderFactory.RegisterTypeWithCustomDependencies(ComponentType, _dependencies).AsImplementedInterfaces();

			if (_autoActivate) {
				registration.AutoActivate();
			}

			if(_isSingleInstance) {
				registration.SingleInstance();
			}

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}
}
