/*
 * Fluent setup taking registrations and a string list for logging interception, after which Build
 * returns an INestedLifetime.
 */
namespace Galmeria.Container {

	using System.Collections.Generic;

	public interface IRootLifetimeBuilder {
		IRootLifetimeBuilder WithRegistrations(IReadOnlyList<IRegistration> registrations);
		IRootLifetimeBuilder WithLoggingInterception(IReadOnlyList<string> assemblyInterceptionExceptions);
		INestedLifetime Build();
	}
}
