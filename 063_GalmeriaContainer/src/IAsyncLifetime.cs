namespace Galmeria.Container {

	using System.Collections.Generic;

	/// <summary>
	/// A lifetime whose nested lifetimes are disposed asynchronously.
	/// </summary>
	public interface IAsyncLifetime {
		ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(IReadOnlyList<IRegistration> additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag;
	}

	public interface IAsyncNestedLifetime : IAsyncLifetime, IAsyncDisposable {
	}
}
