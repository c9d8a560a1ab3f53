/*
 * Supplies an application-scoped lifetime object whose working members record disposal: Dispose
 * and DisposeAsync set IsDisposing, and LifetimeTag reports the application lifetime tag type.
 */
using System;
using System.Threading.Tasks;
using Galmeria.Container;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Collaboration.Server;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class FakeLifetime : INestedLifetime, IAsyncNestedLifetime
{
	/// <summary>
	/// Returns the Type object itself as the tag, the same value passed to the scoping attribute on
	/// the class.
	/// </summary>
	public object LifetimeTag => typeof(IApplicationLifetimeTag);

	/// <summary>
	/// Written only by the two disposal methods and never reset to false.
	/// </summary>
	public bool IsDisposing { get; private set; }

	public INestedLifetime CreateLifetime() => throw new NotImplementedException();

	public INestedLifetime CreateLifetime(IReadOnlyList<IRegistration> additionalRegistrations) => throw new NotImplementedException();

	public INestedLifetime CreateLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag => throw new NotImplementedException();

	public void AddBeforeDisposeAction(Action action) => throw new NotImplementedException();

	public void AddDisposeAction(Action action) => throw new NotImplementedException();

	public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag => throw new NotImplementedException();

	public void AddDisposeAction(Func<Task> func) => throw new NotImplementedException();

	public void AddDisposeAction(Func<ValueTask> func) => throw new NotImplementedException();

	public void Dispose() => IsDisposing = true;

	/// <summary>
	/// Completes synchronously, so IsDisposing is already true when the returned task is observed.
	/// </summary>
	public ValueTask DisposeAsync()
	{
		IsDisposing = true;
		return ValueTask.CompletedTask;
	}
}
