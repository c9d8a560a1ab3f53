/*
 * Fluent options for one registration; each call returns a builder so calls can chain.
 */
namespace Galmeria.Container
{
	public interface IRegistrationBuilder {
		IRegistrationBuilder AsImplementedInterfaces();
		IRegistrationBuilder AsSelf();
		IRegistrationBuilder SingleInstance();
		IRegistrationBuilder AutoActivate();
		IRegistrationBuilder ExternallyOwned();
		IRegistrationBuilder AddResolveHandler(Type type);
	}
}
