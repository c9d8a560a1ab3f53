/*
 * Registers an already built, non-null object under the interfaces its runtime type implements,
 * marked as externally owned.
 */
namespace Galmeria.Container.Registration
{
	using System.ComponentModel;

	public sealed class InstanceRegistration<TLifetimeTag> : Registration<TLifetimeTag> where TLifetimeTag : ILifetimeTag {
		private readonly object _instance;

		public InstanceRegistration(object instance) {
			Guard.ThrowIf.Argument.IsNull(instance);
			_instance = instance;
		}

		/// <summary>
		/// Computed from the object's runtime type, so an instance passed in as object still
		/// reports its concrete class.
		/// </summary>
		public override Type ComponentType => _instance.GetType();

		public override IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory) {
			Guard.ThrowIf.Argument.IsNull(builderFactory);

			IRegistrationBuilder registration = builderFactory.RegisterInstance(_instance).ExternallyOwned().AsImplementedInterfaces();

			return registration;
		}

		[Localizable(false)]
		public override string ToString() => $"Type: {ComponentType}";
	}

}
