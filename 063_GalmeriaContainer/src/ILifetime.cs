/*
 * A scope that exposes its tag and whether it is being disposed. It can open nested scopes,
 * optionally with extra registrations or a named tag type. It also collects actions to run before
 * and during disposal, either synchronous or asynchronous.
 */
namespace Galmeria.Container {

	using System.Collections.Generic;

	public interface ILifetime {

		object LifetimeTag { get; }
		bool IsDisposing { get; }

		INestedLifetime CreateLifetime();
		INestedLifetime CreateLifetime(IReadOnlyList<IRegistration> additionalRegistrations);
		INestedLifetime CreateLifetime<TLifetimeTag>(IReadOnlyList<IRegistration> additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag;

		void AddBeforeDisposeAction(Action action);
		void AddDisposeAction(Action action);
		void AddDisposeAction(Func<Task> func);
		void AddDisposeAction(Func<ValueTask> func);
	}

}
