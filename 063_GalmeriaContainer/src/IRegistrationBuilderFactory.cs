/*
 * Starts a registration for a type, a generic type, a type with supplied dependencies, or a ready
 * instance, and returns a builder to configure.
 */
namespace Galmeria.Container
{
	using System.Collections.Generic;

	public interface IRegistrationBuilderFactory {
		IRegistrationBuilder RegisterType(Type type);
		IRegistrationBuilder RegisterType<TType>();
		IRegistrationBuilder RegisterGenericType(Type type);
		IRegistrationBuilder RegisterTypeWithCustomDependencies(Type type, IReadOnlyCollection<ICustomDependency> dependencies);
		IRegistrationBuilder RegisterInstance(object instance);
	}
}
