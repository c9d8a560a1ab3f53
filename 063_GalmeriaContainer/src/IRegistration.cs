/*
 * One component type, its lifetime tag type, and how it registers itself.
 */
namespace Galmeria.Container {

	public interface IRegistration {

		Type LifetimeTag { get; }
		Type ComponentType { get; }
		IRegistrationBuilder Register(IRegistrationBuilderFactory builderFactory);
	}

}
