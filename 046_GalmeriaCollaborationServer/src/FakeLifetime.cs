using System;
using System.Threading.Tasks;
using Galmeria.Container;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.Attributes;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Collaboration.Server;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class FakeLifetime : INestedLifetime, IAsyncNestedLifetime
{
	public bool IsDisposing { get; private set; }

	public INestedLifetime CreateLifetime() => throw new NotImplementedException();

	public INestedLifetime CreateLifetime(ConstantList<IRegistration> additionalRegistrations) => throw new NotImplementedException();

	public INestedLifetime CreateLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag => throw new NotImplementedException();

	public INestedLifetime CreateLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag => throw new NotImplementedException();

	public void AddBeforeDisposeAction(Action action) => throw new NotImplementedException();

	public void AddDisposeAction(Action action) => throw new NotImplementedException();

	public IAsyncNestedLifetime CreateAsyncLifetime() => throw new NotImplementedException();

	public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime(ConstantList<IRegistration> additionalRegistrations) => throw new NotImplementedException();

	public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag => throw new NotImplementedException();

	public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag => throw new NotImplementedException();

	public void AddBeforeDisposeAction(Func<Task> func) => throw new NotImplementedException();

	public void AddBeforeDisposeAction(Func<ValueTask> func) => throw new NotImplementedException();

	public void AddDisposeAction(Func<Task> func) => throw new NotImplementedException();

	public void AddDisposeAction(Func<ValueTask> func) => throw new NotImplementedException();

	public void Dispose() => IsDisposing = true;

	public ValueTask DisposeAsync()
	{
		IsDisposing = true;
		return ValueTask.CompletedTask;
	}
}
